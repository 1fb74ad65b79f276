/*
 * Restarts play: each press plays the click sound and loads the scene named "MainGame".
 */
using UnityEngine;
public class ButtonReplay : MonoBehaviour
{
	private tk2dButton button;
	
	void Awake()
	{
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += OnClick;
	}

	private void OnClick(tk2dButton source)
	{
        SoundTrackUtils.GetInstance.PlayButtonClick();

        Application.LoadLevel("MainGame");
	}
}
