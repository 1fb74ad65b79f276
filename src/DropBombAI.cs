/*
 * Moves an emitter back and forth along its HOPath without end. After each random wait it spawns
 * the bullet prefab from the "Particles" pool at the emitter's position and gives it a random
 * spin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using PathologicalGames;
using UnityEngine;

public class DropBombAI : MonoBehaviour
{

	public Transform bullet;
	public float timeDropMin = 3;
	public float timeDropMax = 6;
	public float speed = 3;

	private HOPath hoPath;
	private Transform trans;

	void Awake()
	{
		trans = transform;
		hoPath = GetComponent<HOPath>();
	}

	void Start()
	{
		// speed is the tween duration in seconds for one pass; Yoyo with -1 loops reverses at each
		// end indefinitely.
		HOTween.To(trans, speed, new TweenParms().
			Prop("position", hoPath.MakePlugVector3Path().Is2D(false)).
			Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));
		StartCoroutine("DropBomb");
	}

	IEnumerator DropBomb()
	{
		while (true)
		{
			// Each wait is drawn anew between timeDropMin and timeDropMax, which default to 3 and
			// 6 s.
			yield return new WaitForSeconds(UnityEngine.Random.Range(timeDropMin, timeDropMax));
			Transform transBomb = PoolManager.Pools["Particles"].Spawn(bullet, trans.position, Quaternion.identity);
			transBomb.gameObject.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-20f, 20f));
		}
	}
}
