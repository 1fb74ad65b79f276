/*
 * Toggles sound effects and shows their state: a press calls SaveSound and redraws the icon, and
 * each enable redraws it as well.
 */
using UnityEngine;
public class ButtonSound : MonoBehaviour
{
	private tk2dButton button;
	
	void OnEnable()
	{
		ChangeIcon();
	}

	void Awake()
	{
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += OnClick;
	}

	private void OnClick(tk2dButton source)
	{
		SoundTrackUtils.GetInstance.SaveSound();
		ChangeIcon();
	}

	void ChangeIcon()
	{
        // This sits in ChangeIcon, so the click plays on every refresh, including each OnEnable.
        SoundTrackUtils.GetInstance.PlayButtonClick();

        if (SoundTrackUtils.GetInstance.SoundEnable)
		{
			button.GetComponent<tk2dSprite>().SetSprite("btn_setting/3");
		}
		else
		{
			button.GetComponent<tk2dSprite>().SetSprite("btn_setting/2");
		}
	}
}
