/*
 * Talks to the ad server for the game's cross-promotion. Start can load ads, then fetches game
 * info, which may raise the update popup. It also logs a daily-active event and passes the ad
 * background URL to GooglePlus2x. Ads load through two chained GET requests: the active-game
 * config first, then the ad list. The list is cached in gameList, so later loads only run the
 * callback. The Put methods send fire-and-forget log events to the logs route, each with an
 * objectType naming the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
// ReSharper disable RedundantExplicitParamsArrayCreation

namespace Rooster
{
    public class RoosterAdManager : SingletonGame<RoosterAdManager>
    {
        /// <summary>
        /// userId and gameId go with most requests; both are public fields set from outside this
        /// class.
        /// </summary>
        public string userId;

        public string gameId;

        /// <summary>
        /// Compared with the server's gameConfig.version; a higher server value shows the update
        /// popup.
        /// </summary>
        public int gameVersion = 0;

        /// <summary>
        /// Null until the ad list first loads; GetAds treats any non-null list as already loaded.
        /// </summary>
        public List<GameAd> gameList { get; set; }

        public AdConfig adConfig { get; set; }

        public GameAd gameInfo { get; set; }

        public string urlAdBg;

        public string moregamebackScene;

        /// <summary>
        /// When true, Start begins the ad load with no callback.
        /// </summary>
        public bool autoLoadAd = false;

        #region Unity methods

        void Start()
        {
            if (autoLoadAd)
            {
                LoadAd();
            }

            GetGameInfo();
            PutActivePlayGame();
            GooglePlus2x.setupUrl(urlAdBg);
        }
        #endregion


        public void GetGameInfo()
        {
            // The response is parsed as GameInfoData. Any exception from the parse or the version
            // check is caught and only logged.
            HTTPClientMain.Instance.GET(RouterAds.GET_GAME_INFO,
                HTTPData.CreateData(new[] { "gameId" }, new[] { Instance.gameId }),
                (callback) =>
                {
                    // Null or empty responses are ignored without a log.
                    if (callback.json != null && callback.json != string.Empty)
                {
                    try
                    {
                        this.gameInfo = JsonUtils.ParserDataFromJsonString<GameInfoData>(callback.json).data;
                            Debug.Log(this.gameInfo.gameConfig.version);
                            this.CheckVersionUpdate();
                        }
                        catch (Exception)
                    {
                        Debug.LogError("[FAIL] - Get HTTPData Failed");
                    }
                }
            });
        }

        public void ShowGooglePlus()
        {
            // Falls back to the parameterless call until game info has arrived.
            if (this.gameInfo != null)
            {
                GooglePlus2x.showGooglePlus(gameInfo.gPlus);
            }
            else
            {
                GooglePlus2x.showGooglePlus();
            }
        }

        public void CheckVersionUpdate()
        {
            // Needs gameInfo to be set; GetGameInfo calls this only after a successful parse.
            if (this.gameInfo.gameConfig.version > gameVersion)
            {
                RoosterPopupUpdate.Instance.Show(this.gameInfo);
            }
        }

        /// <summary>
        /// Load All ADS
        /// </summary>
        public void LoadAd(Action callback)
        {
            GetAds(callback);
        }

        public void LoadAd()
        {
            GetAds(null);
        }

        /// <summary>
        /// Load API
        /// </summary>
        public void GetAds(Action getCallback)
        {
            // Once gameList is set, every later call just runs the callback and sends no request.
            if (gameList != null)
            {
                if (getCallback != null)
                {
                    getCallback.Invoke();
                }
                return;
            }

            HTTPClientMain.Instance.GET(RouterAds.GET_ACTIVE_GAME,
                HTTPData.CreateData(new[] { "userId", "gameId" },
                    new[] { userId, gameId }),
                    (active) =>
                    {
                    try
                {
                    // Skips the three empty forms of a reply: null, the empty string and the
                    // literal text null.
                    if (active.json != null && active.json != string.Empty && active.json != "null")
                    {
                        this.adConfig = JsonUtils.ParserDataFromJsonString<AdConfigData>(active.json).data;

                        // The ad list is requested only when the active-game config parses to a
                        // non-null value.
                        if (this.adConfig != null)
                        {
                                    HTTPClientMain.Instance.GET(RouterAds.GET_ALL_ADS,
                                        HTTPData.CreateData(new[] { "userId", "gameId" }, new[] { userId, gameId }),
                                        (callback) =>
                                    {
                                        if (callback.json != null && callback.json != string.Empty)
                                        {
                                            Debug.Log(callback.json);
                                            this.gameList = JsonUtils.ParserDataFromJsonString<GameAdData>(callback.json).data.ToList();

                                            if (this.adConfig.displayType == "random")
                                            {
                                                // Ordering by fresh GUIDs shuffles the list on each
                                                // load; for example, ads A, B, C could come back as
                                                // C, A, B.
                                                this.gameList = this.gameList.OrderBy(d => Guid.NewGuid()).ToList();
                                            }

                                            // Every ItemAd in the scene is refreshed once the list
                                            // arrives, so slots that existed before loading pick
                                            // up the ads.
                                            ItemAd[] itemAds = FindObjectsOfType<ItemAd>();
                                            if (itemAds.Length > 0)
                                            {
                                                for (int i = 0; i < itemAds.Length; i++)
                                                {
                                                            itemAds[i].LoadAd();
                                                            itemAds[i].ReloadAd();
                                                        }
                                            }


                                            // The callback runs only after a non-empty ad list has
                                            // been stored; an empty reply earlier in the chain
                                            // leaves it uncalled.
                                            if (getCallback != null)
                                            {
                                                getCallback.Invoke();
                                            }
                                        }
                                    });
                        }
                    }
                }
                catch (Exception)
                {
                    Debug.LogError("[FAIL] - Get HTTPData Failed");
                }
            });
        }

        public void PutViewAd(string adId)
        {
            // Logs a view of one ad, with adId sent as the detail field.
            HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,
                HTTPData.CreateData(new[] { "objectType", "detail", "type", "userId" }, new[] { "gameAd", adId, "view", userId }),
                (callback) => { });
        }

        public void PutClickAd(string adId)
        {
            HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,
                HTTPData.CreateData(new[] { "objectType", "detail", "type", "userId" }, new[] { "gameAd", adId, "click", userId }),
                (callback) => { });
        }

        public void PingServer()
        {
            LoadAd();
        }

        public void PutActivePlayGame()
        {
            // Logged on every Start under activeInDay, with this game's id as the detail.
            HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,
               HTTPData.CreateData(new[] { "objectType", "detail", "type", "userId" }, new[] { "activeInDay", gameId, "view", userId }),
               (callback) => { });
        }

        public void PutViewExitGame()
        {
            // The exit-game and more-games logs carry no detail field.
            HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,
                HTTPData.CreateData(new[] { "objectType", "type", "userId" }, new[] { "exitGame", "view", userId }),
                (callback) => { });
        }

        public void PutClickInExitGame()
        {
            HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,
                HTTPData.CreateData(new[] { "objectType", "type", "userId" }, new[] { "clickInExitGame", "click", userId }),
                (callback) => { });
        }

        public void PutViewMoreGame()
        {
            HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,
                HTTPData.CreateData(new[] { "objectType", "type", "userId" }, new[] { "moregame", "view", userId }),
                (callback) => { });
        }

        public void PutClickInMoreGame(string adId)
        {
            HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,
                HTTPData.CreateData(new[] { "objectType", "detail", "type", "userId" }, new[] { "clickAdInMoreGame", adId, "click", userId }),
                (callback) => { });
        }

        /// <summary>
        /// The more-games screen's back press returns to the scene it came from.
        /// </summary>
        public void OnClickBack()
        {
            Application.LoadLevel(moregamebackScene);
        }

        /// <summary>
        /// Scoreboard
        /// </summary>
        public void GetLeaderBoard() { }

        public void PutScore(int score) { }
    }
}
