/*
 * Ties one UI slot to an ad from the shared RoosterAdManager list: each time the slot is enabled
 * it picks its ad, reports a view and shows the url, and a click reports the click and opens the
 * url.
 */
using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// One ad of RoosterAdManager.gameList, picked by index; shows its url and opens it on a click.
    /// </summary>
    public class ItemAd : MonoBehaviour
    {
        public int index;

        public UILabel txtUrl;

        public GameAd gameAd { get; set; }

        void OnEnable()
        {
            // Does nothing until the ad list exists; because this runs on every activation, a
            // later showing fills the slot.
            if (RoosterAdManager.Instance.gameList == null)
            {
                return;
            }
            LoadAd();
            ReloadAd();
        }

        public void LoadAd()
        {
            var list = RoosterAdManager.Instance.gameList;
            if (list.Count == 0)
            {
                return;
            }
            // The index wraps, so index 4 on a list of 3 ads shows list[1].
            gameAd = list[index % list.Count];
            RoosterAdManager.Instance.PutViewAd(gameAd._id);
        }

        public void ReloadAd()
        {
            if (gameAd != null)
            {
                txtUrl.text = gameAd.url;
            }
        }

        void OnClick()
        {
            if (gameAd == null) return;

            RoosterAdManager.Instance.PutClickInMoreGame(gameAd._id);
            Application.OpenURL(gameAd.url);
        }
    }
}
