/*
 * Turns the assigned settings object on and off with alternate presses, playing the click sound
 * first.
 */
using UnityEngine;
public class ButtonSettings : MonoBehaviour
{
	
	private tk2dButton button;
	public GameObject settings;
	/// <summary>
	/// Starts false, so the first press shows settings; it follows this button's presses, not the
	/// object's real active state.
	/// </summary>
	private bool isShow;
	
	void Awake()
	{
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += OnClick;
	}

	void OnClick(tk2dButton source)
	{
		SoundTrackUtils.GetInstance.PlayButtonClick();
		if (!isShow)
		{
			settings.SetActive(true);
		}
		else
		{
			settings.SetActive(false);
		}
		isShow = !isShow;
	}
}
