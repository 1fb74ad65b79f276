/*
 * Returns to the menu: each button press plays the shared click sound, then loads the scene named
 * "MenuScene".
 */
using UnityEngine;
public class ButtonBackToMenu : MonoBehaviour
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

        Application.LoadLevel("MenuScene");
	}
}
