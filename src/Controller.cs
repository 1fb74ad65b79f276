/*
 * Maps four on-screen tk2d buttons to player actions: left, right and jump drive the CharacterMove
 * found in the scene, and fire goes to the scene's CharacterAI.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    [HideInInspector]
    public CharacterMove character;
    public tk2dButton buttonLeft;
    public tk2dButton buttonRight;
    public tk2dButton buttonJump;
    public tk2dButton buttonFire;

    private CharacterAI characterAI;

    void Awake()
    {
        characterAI = FindObjectOfType<CharacterAI>();

        // Auto-fire repeats the move while the button is held; the matching up event tells the
        // character the press has ended.
        buttonLeft.ButtonAutoFireEvent += OnLeft;
        buttonLeft.ButtonUpEvent += OnLeftUp;
        
        buttonRight.ButtonAutoFireEvent += OnRight;
        buttonRight.ButtonUpEvent += OnRightUp;

        buttonJump.ButtonDownEvent += OnJump;
        buttonJump.ButtonUpEvent += OnJumpUp;

        buttonFire.ButtonDownEvent += OnFire;

        // Found after the handlers are added, which works because they only run on later button
        // presses.
        character = FindObjectOfType<CharacterMove>();
    }

    private void OnFire(tk2dButton source)
    {
        characterAI.Fire();
    }

    private void OnJumpUp(tk2dButton source)
    {
        character.JumpUp();
    }

    private void OnRightUp(tk2dButton source)
    {
        character.MoveRightUp();
    }

    private void OnLeftUp(tk2dButton source)
    {
        character.MoveLeftUp();
    }

    private void OnJump(tk2dButton source)
    {
        character.Jump();
    }

    private void OnRight(tk2dButton source)
    {
        character.MoveRight();
    }

    private void OnLeft(tk2dButton source)
    {
        character.MoveLeft();
    }
}
