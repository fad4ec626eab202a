/*
 * Keeps one persistent object that loads and shows ads from three networks: Google Mobile Ads
 * banners and interstitials, Unity Ads, and AppLovin interstitials. Start initializes AppLovin,
 * loads the banner and a Google interstitial, then shows the banner. The static showAds tries
 * Unity Ads first, then a preloaded AppLovin interstitial, then the Google interstitial. Handlers
 * reload interstitials after they close or fail, so a later showAds call has one ready. The static
 * banner and interstitial fields stay unset until Start runs.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsController : MonoBehaviour
{

    #region Private Fields. Only accesible from AdsController.


    // We'll keep the two ad requests in two seperate fields.
    private AdRequest reqBann;
    private AdRequest reqInter;
    #endregion

    public string bannerId;
    public string interstitialID;

    /// <summary>
    /// The first instance to wake is stored here and kept across scene loads, and any later copy
    /// destroys its own GameObject.
    /// </summary>
    public static AdsController i;
    private static BannerView bannerAd;
    private static InterstitialAd interstitial;

    void Awake()
    {
        //singleton check
        if (!i)
        {
            i = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    public void Start()
    {
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        AppLovin.SetUnityAdListener("AdsController");
        requestBanner();
        RequestInterstitial();
        showBanner();
    }

    public void requestBanner()
    {
        //Banner request:
        bannerAd = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Top);
        reqBann = new AdRequest.Builder().Build();
        bannerAd.LoadAd(reqBann);
    }

    public static void showBanner()
    {
        bannerAd.Show();
    }
    public static void hideBanner()
    {
        bannerAd.Hide();
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialID);
        reqInter = new AdRequest.Builder().Build();
        interstitial.LoadAd(reqInter);
        // Handlers go on each new InterstitialAd, because every close builds a fresh one.
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
        interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
    }

    private void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        // A failed load is retried at once with the same request on the same ad object.
        interstitial.LoadAd(reqInter);
    }


    private void Interstitial_OnAdClosed(object sender, System.EventArgs e)

    {
        // A shown InterstitialAd is used up, so a new one is made and loaded.
        RequestInterstitial();
    }

    private static void showInter()
    {
        // If the Google interstitial has not loaded, nothing is shown and the call does nothing.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    private static void showUnityAds()
    {
        Advertisement.Show();
    }

    private void onAppLovinEventReceived(string ev)
    {
        // The displayed and hidden events are matched as substrings, but the failure event must
        // match exactly.
        if (ev.Contains("DISPLAYEDINTER"))
        {
            // An ad was shown.
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            // An ad was closed; preload the next one.
            AppLovin.PreloadInterstitial();
        }
        else if (string.Equals(ev, "LOADINTERFAILED"))
        {
            // An ad load failed
            AppLovin.PreloadInterstitial();
        }
    }

    public static void showAds()
    {
        if (Advertisement.IsReady())
        {
            showUnityAds();
        }
        else if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
        }
        else
        {
            showInter();
        }
    }
}
