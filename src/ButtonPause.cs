/*
 * Opens the pause and settings overlay through GameManager.ShowPauseSetting, with a click sound,
 * unless the game has ended.
 */
using UnityEngine;
public class ButtonPause : MonoBehaviour
{
	
	private tk2dButton button;
	
	void Awake()
	{
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += OnClick;
	}

	void OnClick(tk2dButton source)
	{
		// endGame is set by GameManager.ShowGameOver, so pausing stops working once game over
		// begins.
		if (GameManager.GetInstance.endGame)
			return;

        SoundTrackUtils.GetInstance.PlayButtonClick();

        GameManager.GetInstance.ShowPauseSetting();
	}
}
