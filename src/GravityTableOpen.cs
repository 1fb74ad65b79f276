/*
 * Works as a one-shot switch: the first Open plays its animation and calls Show on the linked
 * GravityTableMain.
 */
using UnityEngine;
public class GravityTableOpen : MonoBehaviour
{
	public GravityTableMain gravityMain;
	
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
		gravityMain.Show();
	}
}
