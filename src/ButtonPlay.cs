/*
 * Plays the click sound and loads the scene named "LevelScene" on each button press.
 */
using UnityEngine;
public class ButtonPlay : MonoBehaviour
{
	private tk2dButton button;
	
	void Awake()
	{
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += OnClick;
	}

	void OnClick(tk2dButton source)
	{
        SoundTrackUtils.GetInstance.PlayButtonClick();

        Application.LoadLevel("LevelScene");
	}
}
