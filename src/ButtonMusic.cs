/*
 * Toggles music and keeps the icon in step: a press plays the click sound, calls SaveMusic and
 * then redraws the sprite from MusicEnable, and each enable redraws it too.
 */
using UnityEngine;
public class ButtonMusic : MonoBehaviour
{
	private tk2dButton button;
	
	void OnEnable()
	{
		// Unity runs Awake before the first OnEnable, so button is already set here.
		ChangeIcon();
	}

	void Awake()
	{
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += OnClick;
	}

	private void OnClick(tk2dButton source)
	{
        SoundTrackUtils.GetInstance.PlayButtonClick();
        SoundTrackUtils.GetInstance.SaveMusic();
		ChangeIcon();
	}

	void ChangeIcon()
	{
		Debug.Log(SoundTrackUtils.GetInstance.MusicEnable);
		if (SoundTrackUtils.GetInstance.MusicEnable)
		{
			button.GetComponent<tk2dSprite>().SetSprite("btn_setting/1");
		}
		else
		{
			button.GetComponent<tk2dSprite>().SetSprite("btn_setting/0");
		}
	}
}
