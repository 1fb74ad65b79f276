/*
 * Bobs a bullet pickup 0.3 units up and down forever, each leg taking a random 0.8 to 1.2 seconds.
 */
using UnityEngine;

public class BulletRewardAI : MonoBehaviour
{
	void Start()
	{
		LeanTween.moveLocalY(gameObject, transform.localPosition.y + 0.3f, Random.Range(0.8f, 1.2f)).setLoopPingPong();
	}
}
