/*
 * Moves a hazard along its HOPath in the way trapMoveType selects. The options are an endless
 * back-and-forth tween, the same tween switching left and right animations at each end, or a
 * single run that starts when a line between two markers touches the Player layer. None leaves the
 * hazard still.
 */
using System;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using UnityEngine;

[RequireComponent(typeof(HOPath))]
public class TrapAI : MonoBehaviour
{
	public enum TrapMoveType
	{
		None,
		MoveByPath,
		MoveByPathAndReserve,
		MoveByPathRayCast
	}

	public TrapMoveType trapMoveType;

	public string prefix;

	public float speed = 1;
	private Transform trans;

	public Transform beginRay;
	public Transform endRay;

	private HOPath hoPath;
	private tk2dSpriteAnimator anim;
	private bool hasCasting;
	
	public bool randomSpeed;
	public float minRandom = 1.5f;
	public float maxRandom = 3.5f;

	void Awake()
	{
		trans = transform;
		anim = GetComponent<tk2dSpriteAnimator>();
	}

	void Start()
	{
		if (randomSpeed)
		{
			// The random duration replaces speed before any tween is built; by default it falls
			// between 1.5 and 3.5.
			speed = UnityEngine.Random.Range(minRandom, maxRandom);
		}
		
		hoPath = GetComponent<HOPath>();
		if (trapMoveType == TrapMoveType.MoveByPath)
		{
			Move();
		}
		else if (trapMoveType == TrapMoveType.MoveByPathAndReserve)
		{
			MoveReserve();
		}
	}

	void Move()
	{
		HOTween.To(trans, speed, new TweenParms().
			Prop("position", hoPath.MakePlugVector3Path().Is2D(false)).
			Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));
	}

	void MoveReserve()
	{
		// The step callback captures this flag and flips it after every leg: the first leg's end
		// plays prefix + "Right", the next plays prefix + "Left", and so on.
		bool reserve = false;
		HOTween.To(trans, speed, new TweenParms().
			Prop("position", hoPath.MakePlugVector3Path().Is2D(false)).
			Loops(-1, LoopType.Yoyo).
			Ease(EaseType.Linear).OnStepComplete(callback => {
				if (!reserve && anim != null)
				{
					anim.Play(prefix + "Right");
				}
				if (reserve && anim != null)
				{
					anim.Play(prefix + "Left");
				}
				reserve = !reserve;
				
			}));
	}

	void Update()
	{
		if (trapMoveType != TrapMoveType.MoveByPathRayCast || hasCasting)
			return;

		Debug.DrawLine(beginRay.position, endRay.position, Color.green);
		// The mask holds only the Player layer's bit, e.g. layer 8 gives 256, so other colliders
		// on the line are ignored.
		bool hasHit = Physics2D.Linecast(beginRay.position, endRay.position, 1 << LayerMask.NameToLayer(Layers.PLAYER));
		if (hasHit)
		{
			// Set before tweening, so the trap fires only once and Update stops casting
			// afterwards.
			hasCasting = true;
			HOTween.To(trans, speed, new TweenParms().
				Prop("position", hoPath.MakePlugVector3Path().Is2D(false)).Ease(EaseType.AnimationCurve));
		}
	}
}
