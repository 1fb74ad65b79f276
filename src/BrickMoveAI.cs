/*
 * Moves a brick back and forth along the path set on its HOPath component. Start begins the
 * movement once, and only when the move type is MoveByPath.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;

[RequireComponent(typeof(HOPath))]
public class BrickMoveAI : MonoBehaviour
{
	public BrickMoveType moveType;

	public float speed = 1;

	private Transform trans;

	void Awake()
	{
		trans = transform;
	}

	void Start()
	{
		if (moveType == BrickMoveType.MoveByPath)
		{
			Move();
		}
	}

	private void Move()
	{
		// The speed value is the tween duration in seconds, so a larger value moves the brick
		// slower; Loops(-1, Yoyo) repeats forever and reverses at each end.
		HOTween.To(trans, speed, new TweenParms()
			.Prop("position", GetComponent<HOPath>().MakePlugVector3Path().Is2D(false))
			.Loops(-1, LoopType.Yoyo)
			.Ease(EaseType.Linear));
	}

	public enum BrickMoveType
	{
		None,
		MoveByPath
	}
}
