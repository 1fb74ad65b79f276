/*
 * Teleports the player: Transport plays the door animation, and one second later it moves
 * MapManager's player to doorOpen, rewinds the animation and re-arms the door.
 */
using UnityEngine;
public class DoorAI : MonoBehaviour
{
	public Transform doorOpen;
	private bool isOpen;
	
	private tk2dSpriteAnimator anim;
	
	void Awake()
	{
		anim = GetComponent<tk2dSpriteAnimator>();
	}

	public void OpenPuzze()
	{
		
	}
	
	public void Transport()
	{
		// Ignores repeat triggers until the delayed call has finished.
		if (isOpen)
			return;
		
		isOpen = true;
		
		anim.Play();
		
		LeanTween.delayedCall(1f, () => {
			MapManager.GetInstance.player.transform.position = doorOpen.position;
			anim.SetFrame(0);
			isOpen = false;
		});
	}
}
