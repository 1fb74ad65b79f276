/*
 * On button press, shows the help panel through MenuManager.ShowHelp, with no click sound.
 */
using UnityEngine;
public class ButtonRank : MonoBehaviour
{
	private tk2dButton button;

	void Awake()
	{
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += OnClick;
	}

	void OnClick(tk2dButton source)
	{
		MenuManager.GetInstance.ShowHelp();
	}
}
