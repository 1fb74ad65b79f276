/*
 * Shows a floating text one unit above a given position that springs up to triple size, then
 * shrinks away.
 */
using UnityEngine;

public class HUDText : MonoBehaviour
{
    private static HUDText ins;

    public static HUDText GetInstance
    {
        get
        {
            if (ins == null)
            {
                // Lazily finds the scene object named "HUDText" and caches its component.
                ins = GameObject.Find("HUDText").GetComponent<HUDText>();
            }

            return ins;
        }
    }

    public tk2dTextMesh txtText;

    private Transform trans;

    void Awake()
    {
        trans = transform;
    }

    private Vector3 scalePos;
    public void SetText(Vector3 pos, string txt)
    {
        // Cancelling running tweens lets a new call restart the animation instead of overlapping
        // the previous one.
        LeanTween.cancel(txtText.gameObject);
        txtText.text = txt;
        pos.y += 1;
        txtText.transform.position = pos;

        txtText.transform.localScale = Vector3.zero;

        scalePos.x = 3;
        scalePos.y = 3;
        scalePos.z = 3;

        LeanTween.scale(txtText.gameObject, scalePos, 0.5f).setEase(LeanTweenType.easeSpring).setOnComplete(() =>
        {
            // After 0.8 s on screen it shrinks back to zero over 0.5 s.
            LeanTween.scale(txtText.gameObject, Vector3.zero, 0.5f).setDelay(0.8f).setEase(LeanTweenType.linear).setOnComplete(() =>
            {

            });
        });
    }
}
