/*
 * Returns a pooled effect to the "Particles" pool timeDestroy seconds after each spawn.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
public class ExplosionAI : MonoBehaviour
{
	public float timeDestroy = 0.8f;

	void OnEnable()
	{
		StartCoroutine("DestroyExplosion");
	}

	void OnDisable()
	{
		// Stops the timer on despawn or disable, so an earlier countdown cannot despawn a reused
		// instance.
		StopAllCoroutines();
	}

	IEnumerator DestroyExplosion()
	{
		yield return new WaitForSeconds(timeDestroy);
		PoolManager.Pools["Particles"].Despawn(transform);
	}
}
