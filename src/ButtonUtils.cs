/*
 * Subscribes a handler to a tk2d button's press-down event.
 */
using UnityEngine;

public class ButtonUtils
{
    public static void RegisterButtonListener(tk2dButton button, tk2dButton.ButtonHandlerDelegate listener)
    {
        button.ButtonDownEvent += listener;
    }
}
