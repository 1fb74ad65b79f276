/*
 * Closes the help panel through MenuManager.HideHelp 0.2 s after the button goes down.
 */
using UnityEngine;
public class ButtonExitHelp : MonoBehaviour
{
	private tk2dButton button;
	
	void Awake()
	{
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += OnClick;
	}

	private void OnClick(tk2dButton source)
	{
		// Invoke looks up Hide by its name, so renaming Hide makes this call find nothing.
		Invoke("Hide", 0.2f);
	}

	void Hide()
	{
		MenuManager.GetInstance.HideHelp();
	}
}
