/*
 * Returns this pooled explosion effect to the "Particles" pool a set number of seconds after each
 * enable.
 */
using UnityEngine;
using System.Collections;

public class BombExplosion : MonoBehaviour
{
	public float time = 4;

	void OnEnable()
	{
		StartCoroutine("DestroyBomb");
	}

	private IEnumerator DestroyBomb()
	{
		yield return new WaitForSeconds(time);
		PathologicalGames.PoolManager.Pools["Particles"].Despawn(transform);
	}
}
