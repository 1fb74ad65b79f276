using System.Collections.Generic;
using System.Linq;
using Rooster;
using UnityEngine;
using Xunit;

public class AdTests : Game
{
    /// <summary>
    /// The Instance is read anew on each use, so after a scene restart this gives whichever
    /// instance is current.
    /// </summary>
    static RoosterAdManager Ads { get { return RoosterAdManager.Instance; } }

    [Fact]
    public void NewerServerVersionOpensTheUpdatePopup()
    {
        // The 0.1 s wait lets the version request answer. The test expects the server's version to
        // be higher than the game's, so the popup is up.
        Start("MenuScene", "wait 0.1");
        Assert.True(RoosterPopupUpdate.IsShow);
        Assert.Equal("A new version is ready!", Text("TxtMessage"));
        Assert.Contains("[url] https://example.com/platform-game/update", Run("click RoosterPopupUpdate OnClickDownload"));
        Assert.False(RoosterPopupUpdate.IsShow);
        // After Download, the popup is still found but moved to x 1500, so it is shifted away
        // rather than destroyed.
        Assert.Equal(1500, GameObject.Find("RoosterPopupUpdate").transform.position.x);
    }

    [Fact]
    public void UpdatePopupOnlyForAHigherVersionAndForcedCancelQuits()
    {
        // Host.Start is called directly so that gameVersion can be raised to 2 before any frame
        // runs. The server's version is then not higher, and no popup opens.
        Host.Start("MenuScene", Path);
        Ads.gameVersion = 2;
        Run("wait 0.1");
        Assert.False(RoosterPopupUpdate.IsShow);
        Ads.CheckVersionUpdate();
        Assert.False(RoosterPopupUpdate.IsShow);
        // With the version lowered to 1, the check opens the popup again. A plain OnCancel closes
        // it without quitting. With forceUpdate set, the same cancel prints "[quit]".
        Ads.gameVersion = 1;
        Ads.CheckVersionUpdate();
        Assert.DoesNotContain("[quit]", Run("click RoosterPopupUpdate OnCancel"));
        Assert.False(RoosterPopupUpdate.IsShow);
        Ads.gameInfo.gameConfig.forceUpdate = true;
        Ads.CheckVersionUpdate();
        Assert.Contains("[quit]", Run("click RoosterPopupUpdate OnCancel"));
    }

    [Fact]
    public void AdsAreFetchedOnceLoggedAndShuffledWhenRandom()
    {
        Start("MoreGameLandscape", "wait 0.1");
        // After this scene loads, the server should log exactly three gameAd view requests and an
        // activeInDay request.
        Assert.Equal(3, ServerLines.Count(l => l.Contains("objectType=gameAd") && l.Contains("type=view")));
        Assert.Contains(ServerLines, l => l.Contains("objectType=activeInDay"));
        var list = Ads.gameList;
        bool called = false;
        // Once a list exists, GetAds calls back at once and keeps the same list object.
        Ads.GetAds(() => called = true);
        Assert.True(called);
        Assert.Same(list, Ads.gameList);
        Assert.Equal("random", Ads.adConfig.displayType);
        var orders = new HashSet<string>();
        for (int i = 0; i < 10; i++)
        {
            // gameList is cleared on each pass so that the order read afterwards is the one this
            // LoadAd produced. At 0.02 s per frame, 0.04 s is two frames.
            Ads.gameList = null;
            Ads.LoadAd();
            Run("wait 0.04");
            orders.Add(string.Join(",", Ads.gameList.Select(a => a._id)));
        }
        // The display type is "random", so ten loads must give at least two different id orders.
        Assert.True(orders.Count > 1);
    }

    [Fact]
    public void FailedRequestAnswersWithNoJsonAndTheGameGoesOn()
    {
        // The port was free when picked and nothing listens on it, so every request fails.
        Host.ServerUrl = "http://127.0.0.1:" + FreePort();
        var lines = Start("MoreGameLandscape", "wait 0.1", "key Escape");
        Assert.Null(Ads.gameList);
        Assert.Null(Ads.gameInfo);
        HTTPData answer = null;
        // A failed GET still answers its callback, with json set to null rather than throwing.
        HTTPClientMain.Instance.GET(RouterAds.GET_ALL_ADS, HTTPData.CreateData(new[] { "a" }, new[] { "b" }), r => answer = r);
        Run("wait 0.04");
        Assert.Null(answer.json);
        Assert.DoesNotContain(lines, l => l.StartsWith("[exception]"));
        // With no ads loaded, Try and the ad item print nothing.
        Assert.Empty(Run("click RoosterPopupExit OnClickTry", "click ItemAd1"));
        // Without game info, the Google+ link has no game id, only the bg parameter. The test at
        // 334 shows the id once info has arrived.
        Assert.Contains("[url] https://plus.google.com/?bg=https%3A%2F%2Fexample.com%2Fad-bg.png", Run("click RoosterAdManager ShowGooglePlus"));
    }

    [Fact]
    public void EscapeShowsTheExitPopupWithAnAd()
    {
        // The first Escape does not open the exit popup while the update popup is up. Escape opens
        // it only after that popup's OnCancel.
        Start("MoreGameLandscape", "wait 0.1", "key Escape");
        Assert.False(RoosterPopupExit.IsShow);
        Run("click RoosterPopupUpdate OnCancel", "key Escape", "wait 0.04");
        Assert.True(RoosterPopupExit.IsShow);
        Assert.Contains(ServerLines, l => l.Contains("objectType=exitGame"));
        // The exit ad's URL text is read so the test can check that Try opens exactly that URL and
        // that the server logs clickInExitGame.
        var url = GameObject.Find("ExitAd").GetComponent<ItemAd>().txtUrl.text;
        Assert.StartsWith("https://example.com/ad/", url);
        Assert.Contains("[url] " + url, Run("click RoosterPopupExit OnClickTry"));
        Assert.Contains(ServerLines, l => l.Contains("objectType=clickInExitGame"));
        Run("click RoosterPopupExit OnClickCancel");
        Assert.False(RoosterPopupExit.IsShow);
        Assert.Null(GameObject.Find("ExitAd"));
        Assert.Contains("[quit]", Run("key Escape", "click RoosterPopupExit OnClickExit"));
    }

    [Fact]
    public void GooglePlusUsesTheGamesIdOnceItsInfoCame()
    {
        Start("MenuScene", "wait 0.1");
        Assert.Contains("[url] https://plus.google.com/+PlatformGame?bg=https%3A%2F%2Fexample.com%2Fad-bg.png", Run("click RoosterAdManager ShowGooglePlus"));
    }

    [Fact]
    public void SoundManagerPlaysMusicByNameAndSoundsBySwitch()
    {
        Host.Start("Loading", Path);
        var sound = new GameObject("Sound").AddComponent<Rooster.SoundManager>();
        sound.musics = new List<AudioClip> { new AudioClip { name = "a" }, new AudioClip { name = "b" } };
        sound.sounds = new List<AudioClip> { new AudioClip { name = "s" } };
        // Music is not yet switched on here, so the click prints nothing.
        Assert.Empty(Run("click Sound PlayMusic"));
        sound.MusicOn();
        sound.PlayMusic("a");
        // Run() with no commands returns an empty list and only starts the sequence. Playing b
        // after a stops a first.
        Assert.Equal(new[] { "[music] a stop", "[music] b play" }, Run().Concat(Capture(() => sound.PlayMusic("b"))));
        // With true, a plays without b being stopped. MusicOff then stops both. After that,
        // PlayMusic prints nothing, and PlaySound stays silent until SoundOn.
        Assert.Equal(new[] { "[music] a play" }, Capture(() => sound.PlayMusic("a", true)));
        Assert.Equal(new[] { "[music] b stop" }, Capture(() => sound.StopMusic("b")));
        Assert.Equal(new[] { "[music] a stop", "[music] b stop" }, Capture(() => sound.MusicOff()));
        Assert.Empty(Capture(() => sound.PlayMusic("a")));
        Assert.Empty(Capture(() => sound.PlaySound("s")));
        sound.SoundOn();
        Assert.Equal(new[] { "[sound] s" }, Capture(() => sound.PlaySound("s")));
    }

    [Fact]
    public void SingletonsFindTheSceneInstanceOrCreateOne()
    {
        Host.Start("MoreGameLandscape", Path);
        Assert.Same(GameObject.Find("RoosterPopupExit").GetComponent<RoosterPopupExit>(), RoosterPopupExit.Instance);
        // The AdmobManager created here is expected to outlive OnClickBack's scene change. A
        // RoosterPopupExit that Instance has to create is gone after ButtonPlay.
        var admob = Singleton<AdmobManager>.Instance;
        Run("click RoosterAdManager OnClickBack");
        Assert.Same(admob, AdmobManager.Instance);
        var created = RoosterPopupExit.Instance;
        Assert.Equal("(singleton) Rooster.RoosterPopupExit", created.name);
        Run("tap ButtonPlay");
        Assert.True(created == null);
    }

    [Fact]
    public void InterstitialShowsOnlyOnceLoadedAndOnce()
    {
        Host.Start("Loading", Path);
        var ads = AdmobManager.Instance;
        // Nothing shows before RequestInterstitial. After it, one show prints and a second prints
        // nothing. The first ShowBanner loads before showing, and later calls only show.
        Assert.Empty(Capture(ads.ShowInterstitial));
        ads.RequestInterstitial();
        Assert.Equal(new[] { "[ad] interstitial show " }, Capture(ads.ShowInterstitial));
        Assert.Empty(Capture(ads.ShowInterstitial));
        Assert.Equal(new[] { "[ad] banner load ", "[ad] banner show " }, Capture(ads.ShowBanner));
        Assert.Equal(new[] { "[ad] banner show " }, Capture(ads.ShowBanner));
    }

    [Fact]
    public void AdmobWPStoresTheFlagAndTellsSubscribers()
    {
        Host.Start("Loading", Path);
        var wp = new GameObject("Admob").AddComponent<AdmobWP>();
        // Adding AdmobWP makes it InStance, and setAdmodInter(true) passes true to the
        // Interstitial subscribers.
        Assert.Same(wp, AdmobWP.InStance);
        bool told = false;
        wp.Interstitial += v => told = v;
        wp.setAdmodInter(true);
        Assert.True(told);
    }

    [Fact]
    public void ProgressOnlyMovesForwardKeepsTheBestTimeAndSurvivesARestart()
    {
        Host.Start("Loading", Path);
        // PassLevel(2) after 3 keeps 3, SaveTimer keeps the lower 50, and SetCoin adds 40 + 15 =
        // 55. A second Host.Start on the same file must still read these values.
        GameUtils.PassLevel(3);
        GameUtils.PassLevel(2);
        GameUtils.SaveTimer(50, 1);
        GameUtils.SaveTimer(60, 1);
        GameUtils.SetCoin(40);
        GameUtils.SetCoin(15);
        Host.Start("Loading", Path);
        Assert.Equal(3, GameUtils.GetLevel());
        Assert.Equal(50, GameUtils.GetTimer(1));
        Assert.Equal(55, PlayerPrefs.GetInt(GameUtils.STORM_KEY_COIN));
        GameUtils.PassBeginLevel();
        Assert.Equal(3, GameUtils.GetLevel());
        // 3725 s is 1 h 2 min 5 s, shown as "02:05", so the hours are left out. 75 s gives
        // "01:15".
        Assert.Equal("02:05", StringUtils.ConvertSecondToTimer(3725));
        Assert.Equal("01:15", StringUtils.ConvertSecondToTimer(75));
    }

    List<string> Capture(System.Action a)
    {
        int from = Lines.Count;
        a();
        return Lines.Skip(from).ToList();
    }
}
