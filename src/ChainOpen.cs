/*
 * Acts as a one-shot trigger: the first Open plays this object's sprite animation and calls Show
 * on each listed ChainAI, and later calls return early.
 */
using System.Collections.Generic;
using UnityEngine;
public class ChainOpen : MonoBehaviour
{
	public List<ChainAI> chainList;
	
	private tk2dSpriteAnimator anim;
	private bool isOpen;
	
	void Awake()
	{
		anim = GetComponent<tk2dSpriteAnimator>();
	}

	public void Open()
	{
		if (isOpen)
			return;
		
		isOpen = true;

		anim.Play();
		foreach (var c in chainList)
		{
			c.Show();
		}
	}
}
