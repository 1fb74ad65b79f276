/*
 * Deactivates GameManager's tutorial object 0.016 s after the button goes down, through an Invoke
 * of Skip by name.
 */
using UnityEngine;
public class ButtonSkipTutorial : MonoBehaviour
{
	private tk2dButton button;
	
	void Awake()
	{
		button = GetComponent<tk2dButton>();
		button.ButtonDownEvent += OnClick;
	}

	void OnClick(tk2dButton source)
	{
		Invoke("Skip", 0.016f);
	}

	void Skip()
	{
		GameManager.GetInstance.tutorial.SetActive(false);
	}
}
