/*
 * A level button on the map: once opened it shows a particle and an open-door sprite, and a click
 * on an open, available level saves its id as the current level and loads MainGame.
 */
using UnityEngine;

public class ItemLevel : MonoBehaviour
{
    public int levelId;
    public UILabel txtLevel;
    public UILabel txtTimer;

    [HideInInspector]
    public UISprite sprite;
    [HideInInspector]
    public bool isOpen;

    [HideInInspector]
    public bool isCommingSoon;

    public GameObject particle;

    void Awake()
    {
        sprite = GetComponent<UISprite>();

        Deactive();
    }

    void Active()
    {
        particle.SetActive(true);
    }

    void Deactive()
    {
        particle.SetActive(false);
    }

    public void Open()
    {
        Active();

        sprite.spriteName = "door (5)";
        isOpen = true;
    }

    void OnClick()
    {
        // Locked levels and coming-soon levels ignore clicks.
        if (!isOpen) return;

        if (isCommingSoon) return;

        GameUtils.SetCurrentLevel(levelId);

        Application.LoadLevel("MainGame");
    }
}
