/*
 * Tracks whether a gate has opened, playing its animation and running a callback once per opening.
 */
using UnityEngine;

public class CanGat : MonoBehaviour {
    public bool isOpen { set; get; }
    private tk2dSpriteAnimator anim;

    void Awake()
    {
        anim = GetComponent<tk2dSpriteAnimator>();
    }

    public void Open(System.Action openCallback)
    {
        if (isOpen == true) return;

        isOpen = true;

        anim.Play();

        if (openCallback != null)
        {
            openCallback();
        }
    }

    /// <summary>
    /// Clears only the flag; the animator is not rewound.
    /// </summary>
    public void Reset()
    {
        isOpen = false;
    }
}
