/*
 * Runs the exit popup that opens on the Escape key, showing an ad for another game with Try, Exit
 * and Cancel buttons. Show moves it to the local origin and Hide parks it 2000 units away. The
 * static IsShow flag lets RoosterPopupUpdate refuse to open over it.
 */
using System;
using UnityEngine;

namespace Rooster
{
    public class RoosterPopupExit : SingletonGame<RoosterPopupExit>
    {
        public ItemAd itemAd;

        public static bool IsShow = false;

        public void Show(Action callback = null)
        {
            IsShow = true;
            RoosterAdManager.Instance.PutViewExitGame();
            itemAd.gameObject.SetActive(true);
            transform.localPosition = Vector3.zero;

            if (callback != null)
            {
                callback.Invoke();
            }
        }

        public void Hide(Action callback = null)
        {
            itemAd.gameObject.SetActive(false);
            transform.localPosition = Vector3.one * 2000;
            IsShow = false;

            if (callback != null)
            {
                callback.Invoke();
            }
        }

        public void OnClickTry()
        {
            // Try does nothing until the slot has an ad. Otherwise it logs the click twice, as an
            // exit-game click and an ad click, then opens the ad's url.
            if (this.itemAd.gameAd == null) return;

            RoosterAdManager.Instance.PutClickInExitGame();
            RoosterAdManager.Instance.PutClickAd(this.itemAd.gameAd._id);
            Application.OpenURL(this.itemAd.gameAd.url);
        }

        public void OnClickExit()
        {
            Application.Quit();
        }

        public void OnClickCancel()
        {
            Hide();
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape is ignored while the update popup is showing.
                if (RoosterPopupUpdate.IsShow)
                {
                    return;
                }
                Show();
            }
        }
    }
}
