// Plain stand-ins of the ad SDK (namespace GoogleMobileAds.Api) and the Facebook SDK (namespace
// Facebook). They contact nothing: each call prints a line and answers its caller at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }
    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() { return new AdRequest(); } }
    }

    public class BannerView
    {
        readonly string unitId;
        public BannerView(string unitId, AdSize size, AdPosition position) { this.unitId = unitId; }
        public void LoadAd(AdRequest request) { Loop.Print("[ad] banner load " + unitId); }
        public void Show() { Loop.Print("[ad] banner show " + unitId); }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;
        public InterstitialAd(string unitId) { this.unitId = unitId; }
        /// <summary>
        /// The ad counts as loaded as soon as LoadAd is called, unlike the real SDK, which reports
        /// it loaded only after the ad has arrived.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = true; Loop.Print("[ad] interstitial load " + unitId); }
        public bool IsLoaded() { return loaded; }
        public void Show() { Loop.Print("[ad] interstitial show " + unitId); }
    }
}

namespace Facebook
{
    public class FBResult
    {
        public string Error;
        public bool Cancelled;
    }

    public static class FB
    {
        public static void Init(Action onInitComplete)
        {
            Loop.Print("[facebook] init");
            onInitComplete();
        }

        public static void Login(string scope, Action<FBResult> callback)
        {
            Loop.Print("[facebook] login " + scope);
            callback(new FBResult());
        }

        public static void AppRequest(string message, Action<FBResult> callback)
        {
            Loop.Print("[facebook] app request: " + message);
            callback(new FBResult());
        }
    }
}
