/*
 * Subscribes a handler to its tk2dButton's button-down event and caches the sibling tk2dSprite.
 */
using UnityEngine;
public class ButtonFacebook : MonoBehaviour
{
	
	private tk2dButton button;
	private tk2dSprite sprite;

	void Awake()
	{
		button = GetComponent<tk2dButton>();
		sprite = GetComponent<tk2dSprite>();
		button.ButtonDownEvent += OnClick;
	}

	private void OnClick(tk2dButton source)
	{
	}
}
