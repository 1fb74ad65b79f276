/*
 * Makes an ice block melt and reform: Action plays the animation, hides the renderer and collider
 * after 0.5833333 s, and restores them 3 s later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class IceAI : MonoBehaviour
{
	private tk2dSpriteAnimator anim;
	private BoxCollider2D box;
	private bool isAction;
	
	void Awake()
	{
		anim = GetComponent<tk2dSpriteAnimator>();
		box = GetComponent<BoxCollider2D>();
	}

	public void Action()
	{
		// isAction blocks retriggers for the whole cycle, about 3.58 s, until IceReplay clears it.
		if (isAction)
			return;
		
		StartCoroutine("MeltTheSnow");
		anim.Play();
		isAction = true;
	}

	IEnumerator MeltTheSnow()
	{
		yield return new WaitForSeconds(0.5833333f);
		GetComponent<Renderer>().enabled = false;
		box.enabled = false;
		StartCoroutine("IceReplay");
	}

	IEnumerator IceReplay()
	{
		yield return new WaitForSeconds(3);
		GetComponent<Renderer>().enabled = true;
		anim.SetFrame(0);
		box.enabled = true;
		isAction = false;
	}
}
