/*
 * Holds a launch force for the gravity table and plays its sprite animation when Play is called.
 */
using UnityEngine;
public class GravityTableAI : MonoBehaviour
{
	public float force = 100f;

	private Transform trans;
	private tk2dSpriteAnimator anim;
	
	void Awake()
	{
		trans = transform;
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	public void Play()
	{
		anim.Play();
	}
}
