/*
 * Level-complete popup: Show plays the win sound, turns on three particle effects in turn and at 3
 * s counts up coin and star totals from MapManager and shows the level time. The menu, replay and
 * next-level buttons do nothing until the coin count finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PopupFinish : MonoBehaviour
{
    private static PopupFinish ins;

    public GameObject uiController;
    public NumberWheel txtCoin;
    public NumberWheel txtStar;
    public UILabel txtTimer;
    public List<GameObject> particleList;

    private bool isPress = false;

    public static PopupFinish GetInstance
    {
        get
        {
            if (ins == null)
            {
                ins = FindObjectOfType<PopupFinish>();
            }

            return ins;
        }
    }

    public void Show()
    {
        SoundTrackUtils.GetInstance.PlayWin();

        // particleList needs at least three entries, shown at 1.2, 1.7 and 2.2 s.
        LeanTween.delayedCall(1.2f, () =>
        {
            particleList.ElementAt(0).SetActive(true);
        });

        LeanTween.delayedCall(1.7f, () =>
        {
            particleList.ElementAt(1).SetActive(true);
        });

        LeanTween.delayedCall(2.2f, () =>
        {
            particleList.ElementAt(2).SetActive(true);
        });

        LeanTween.delayedCall(3f, () =>
        {
            txtCoin.UpdateText(MapManager.GetInstance.numberCoin, MapManager.GetInstance._coin, () =>
            {
                // Only the coin wheel's completion callback unlocks the buttons.
                isPress = true;
            });

            txtStar.UpdateText(MapManager.GetInstance.numberStar, MapManager.GetInstance._star);

            txtTimer.text = StringUtils.ConvertSecondToTimer(MapManager.GetInstance.timer) + "s";
        });
    }

    public void OnClickMenu()
    {
        if (!isPress) return;

        Application.LoadLevel("MenuScene");
    }

    public void OnClickReplay()
    {
        if (!isPress) return;

        Application.LoadLevel("MainGame");
    }

    public void OnClickNextLevel()
    {
        if (!isPress) return;

        // Stores the next level as current, e.g. 4 becomes 5, then reloads MainGame.
        GameUtils.SetCurrentLevel(GameUtils.GetCurrentLevel() + 1);
        Application.LoadLevel("MainGame");
    }
}
