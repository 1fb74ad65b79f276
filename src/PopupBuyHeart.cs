/*
 * Continue popup: the buy button starts a Facebook invite, InviteSuccess revives the player
 * through MapManager with UpdateLife(3), and exiting leads to game over. It slides in and out with
 * LeanTween, shows an interstitial ad when shown and requests the next one when hidden.
 */
using UnityEngine;

public class PopupBuyHeart : MonoBehaviour
{
    private static PopupBuyHeart ins;

    public tk2dButton btnBuy;
    public tk2dButton btnExit;
    public GameObject fade;

    private string sku099;

    private bool isInvite;

    public static PopupBuyHeart GetInstance
    {
        get
        {
            if (ins == null)
            {
                ins = FindObjectOfType<PopupBuyHeart>();
            }

            return ins;
        }
    }

    void Awake()
    {
        ButtonUtils.RegisterButtonListener(btnBuy, OnClickBuy);
        ButtonUtils.RegisterButtonListener(btnExit, OnClickExit);

        isInvite = false;
    }

    private void OnClickExit(tk2dButton source)
    {
        Hide();
    }

    private void OnClickBuy(tk2dButton source)
    {
        RenbeDor.BF.InviteFB();
    }

    public void InviteSuccess()
    {
        MapManager.GetInstance.UpdateLife(3);
        MapManager.GetInstance.player.gameObject.SetActive(true);
        MapManager.GetInstance.player.HoiSinh();

        // Once an invite has succeeded, later Show calls skip the popup and go straight to game
        // over.
        isInvite = true;

        Hide(true);
    }

    public void Show()
    {
        Rooster.AdmobManager.Instance.ShowInterstitial();

        if (isInvite)
        {
            GameManager.GetInstance.ShowBlock();
            GameManager.GetInstance.ShowGameOver();
            return;
        }

        LeanTween.moveLocalY(gameObject, 0, 0.5f).setEase(LeanTweenType.easeSpring);
        fade.SetActive(true);
    }

    public void Hide()
    {
        Hide(false);
    }

    public void Hide(bool purchaseSuccess)
    {
        Rooster.AdmobManager.Instance.RequestInterstitial();

        // Slides off to local y 8; the game-over screen appears after the slide only when the
        // popup closed without success.
        LeanTween.moveLocalY(gameObject, 8, 0.5f).setEase(LeanTweenType.easeSpring).setOnComplete(() =>
        {
            if (!purchaseSuccess)
            {
                GameManager.GetInstance.ShowBlock();
                GameManager.GetInstance.ShowGameOver();
            }
        });
        // The fade goes off immediately, not when the slide ends.
        fade.SetActive(false);
    }
}
