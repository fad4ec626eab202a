// Stand-ins for the three ad SDKs (Google Mobile Ads, Unity Ads, AppLovin): no network and no real
// ads; each prints what a user would see, and its state follows from the calls made. Loads that
// fail are counted out by the host in failLoads; their events come at the end of the frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize { SmartBanner }
    public enum AdPosition { Top }
    public class AdFailedToLoadEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string id;
        readonly AdPosition position;
        bool loaded;

        public BannerView(string id, AdSize size, AdPosition position)
        {
            this.id = id;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => loaded = true;

        public void Show()
        {
            if (loaded) Console.WriteLine($"Banner {id} shown at {position}");
        }

        public void Hide() => Console.WriteLine($"Banner {id} hidden");
    }

    public class InterstitialAd
    {
        public static int failLoads;
        readonly string id;
        bool loaded, used;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string id) => this.id = id;

        /// <summary>An ad that was shown is used up and loads nothing more.</summary>
        public void LoadAd(AdRequest request)
        {
            if (used) return;
            loaded = failLoads == 0;
            Console.WriteLine($"Interstitial {id} " + (loaded ? "loaded" : "failed to load"));
            if (!loaded)
            {
                failLoads--;
                Engine.later.Add(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()));
            }
        }

        public bool IsLoaded() => loaded;

        /// <summary>Shows a loaded ad once; the user closes it.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            used = true;
            Console.WriteLine($"Interstitial {id} shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>The game never initialises Unity Ads, so only a test's own call makes an ad ready.</summary>
        public static bool ready;

        public static bool IsReady() => ready;

        public static void Show()
        {
            if (ready) Console.WriteLine("Unity Ads ad shown");
            ready = false;
        }
    }
}

public static class AppLovin
{
    public static int failLoads;
    internal static bool preloaded;
    static string listener;

    public static void InitializeSdk() { }

    public static void PreloadInterstitial()
    {
        preloaded = failLoads == 0;
        if (!preloaded)
        {
            failLoads--;
            Send("LOADINTERFAILED");
        }
    }

    public static void SetUnityAdListener(string objectName) => listener = objectName;
    public static bool HasPreloadedInterstitial() => preloaded;

    public static void ShowInterstitial()
    {
        if (!preloaded) return;
        preloaded = false;
        Console.WriteLine("AppLovin interstitial shown");
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    static void Send(string ev) => Engine.later.Add(() => GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", ev));
}
