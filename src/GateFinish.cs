/*
 * Finish gate whose collider stays off until Open plays its animation, so it cannot be triggered
 * earlier.
 */
using UnityEngine;

public class GateFinish : MonoBehaviour
{
    private tk2dSpriteAnimator anim;
    private BoxCollider2D boxCollider;

    void Awake()
    {
        boxCollider = GetComponent<BoxCollider2D>();
        anim = GetComponent<tk2dSpriteAnimator>();
        boxCollider.enabled = false;
    }

    public void Open()
    {
        anim.Play();
        boxCollider.enabled = true;
    }
}
