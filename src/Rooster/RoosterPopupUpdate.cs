/*
 * Shows the update prompt with the server's message, moving to the world origin to show and 1500
 * units off to hide. It will not open while the exit popup is showing.
 */
using System;
using UnityEngine;

namespace Rooster
{
    public class RoosterPopupUpdate : SingletonGame<RoosterPopupUpdate>
    {
        public static bool IsShow = false;

        public GameAd GameAd { get; set; }

        public UILabel txtMessage;

        public void Show(GameAd gameAd)
        {
            if (RoosterPopupExit.IsShow)
            {
                return;
            }
            transform.position = Vector3.zero;
            this.GameAd = gameAd;
            IsShow = true;
            txtMessage.text = gameAd.gameConfig.message;
        }

        public void OnClickDownload()
        {
            // Opens the update url from the game config, then closes the popup.
            Application.OpenURL(this.GameAd.gameConfig.url);
            Hide();
        }

        public void OnCancel(Action callback = null)
        {
            // A forced update quits the app on cancel. Otherwise the popup hides and the callback
            // runs.
            if (this.GameAd.gameConfig.forceUpdate)
            {
                Application.Quit();
            }

            Hide();

            if (callback != null)
            {
                callback.Invoke();
            }
        }

        private void Hide()
        {
            transform.position = Vector3.one * 1500;
            IsShow = false;
        }

        /// <summary>
        /// Only runs the given callback, if there is one.
        /// </summary>
        public void Custom(Action callback = null)
        {
            if (callback != null)
            {
                callback.Invoke();
            }
        }
    }
}
