/*
 * Drives a pooled bullet that flies sideways at a fixed 5 units per second. A monster it touches
 * is destroyed and a pooled explosion is spawned in its place. The bullet returns itself to the
 * "Particles" pool when it times out, kills a monster or hits an untagged collider.
 */
using UnityEngine;
using System.Collections;

public class BulletAI : MonoBehaviour
{
	/// <summary>
	/// The shooter sets this to its own x scale. Exactly 1 flies right; anything else, such as -1
	/// or the default 0, flies left.
	/// </summary>
	public float scaleX = 0;
	public Transform explosion;
	public float timeDestroy = 3;

	public Transform trans;

	void Awake()
	{
		trans = transform;
	}

	void OnEnable()
	{
		StartCoroutine("DestroyBullet");
	}

	void OnDisable()
	{
		// Clears any pending timeout when the bullet leaves play, so the next enable starts a
		// fresh timer.
		StopAllCoroutines();
	}

	private IEnumerator DestroyBullet()
	{
		yield return new WaitForSeconds(timeDestroy);
		PathologicalGames.PoolManager.Pools["Particles"].Despawn(transform);
	}

	void Update()
	{
		if (scaleX == 1)
		{
			trans.Translate(Vector3.right * 5f * Time.deltaTime);
		}
		else
		{
			trans.Translate(Vector3.left * 5f * Time.deltaTime);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag.Equals(Tags.MONSTER, System.StringComparison.Ordinal))
		{
			PathologicalGames.PoolManager.Pools["Particles"].Spawn(explosion, transform.position, Quaternion.identity);
			PathologicalGames.PoolManager.Pools["Particles"].Despawn(transform);
			Destroy(col.gameObject);
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.collider == null) return;

		if (col.collider.tag.Equals(Tags.UNTAGGED, System.StringComparison.Ordinal))
		{
			PathologicalGames.PoolManager.Pools["Particles"].Despawn(transform);
		}
	}
}
