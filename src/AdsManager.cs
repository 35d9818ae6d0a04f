/*
 * Coordinates AdMob, AppLovin, Chartboost, Unity Ads and AdColony behind one singleton, along with
 * consent, rating and privacy links. Start-up happens in Ok, which runs either from the consent
 * dialog or automatically one second after Start when consent was stored earlier. Ok initializes
 * the networks and, when enabled, configures AdColony and registers its callbacks once. The
 * PlayerPrefs key remove_ads set to 1 suppresses banners and interstitials, while the
 * rewarded-video methods do not check it. Show methods fall back to another network when their own
 * ad is not ready: AdMob and Unity Ads fall back to AppLovin, and a Chartboost load failure falls
 * back to AdMob.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using AdColony;
using ChartboostSDK;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Awake sets this to the most recently awakened instance, and other scripts reach the manager
    /// only through this field.
    /// </summary>
    public static AdsManager instance = null;

    [Header("******Check if rewarded Video is Required******")]
    public bool RewardedVideoActive;
    [Header("******Enable for test ads******")]
    public bool TestAdsEnable;


    /// <summary>
    /// When true, Ok configures AdColony and registers its callbacks, and ApplovinCustomEvents
    /// falls back to an AdColony interstitial when an AppLovin load fails.
    /// </summary>
    public bool isAdcolonyAdded = false;
    /// <summary>
    /// SetGDPRActivation expects child 2 of this object to hold a Toggle and child 3 to hold a
    /// Button, so reordering its children breaks consent handling.
    /// </summary>
    public GameObject GDPRDialoge;

    /// <summary>
    /// PrivacyPolicy checks these flags in this order, and the first true flag decides which policy
    /// page opens.
    /// </summary>
    public bool is3BeesGame;
    public bool is3CoderGame;
    public bool isCrazyGame;

    private string bees_PrivacyPloicyURL = "https://docs.example/privacy-policy-a";
    private string coder_PrivacyPloicyURL = "https://docs.example/privacy-policy-b";
    private string crazy_PrivacyPloicyURL = "https://docs.example/privacy-policy-c";

    //For Rate Us Use
    [Header("******Rate_Us & MoreApps******")]
    public string rateUsLink;
    public string moreAppsLink;

    [Header("******Android Ad ids******")]
    public string BannerAndroidId = string.Empty;
    public string InterstitialAndroidId = string.Empty;
    public string admobRewardedAndroidId = string.Empty;
    public string adcolonyAppid_Android;
    public string adcolonyInterstitialid_Android;
    public string adcolonyRewardedVideoId_Android;
    public string UnityAd_AndroidId = string.Empty;

    [Header("Add Applovin android key in manifest file ")]
    public string applovinAndroidKey = "YOUR_APPLOVIN_SDK_KEY";


    [Header("******IOS Ad ids******")]
    public string BannerIOSId = string.Empty;
    public string InterstitialIOSId = string.Empty;

    public string adcolonyAppid_IOS;
    public string adcolonyInterstitialid_IOS;
    public string adcolonyRewardedVideoId_IOS;
    public string UnityAd_IOSId = string.Empty;

    public string applovinIOSKey = "YOUR_APPLOVIN_SDK_KEY";

    /// <summary>
    /// These are static, so the banner and interstitial outlive this component and are shared by
    /// every instance; RequestBanner reuses an existing banner instead of creating another.
    /// </summary>
    private static BannerView bannerView;
    private static GoogleMobileAds.Api.InterstitialAd interstitial;


    private bool isHandleEvents = false;
    private bool isHandlleChartboostEvent = false;

    private static AdColony.InterstitialAd adcolony_Ad = null;


    bool IsAdColonyInitialized = false; // global application state
    bool IsAdColonyAvailable = false; // global application state
    /// <summary>
    /// This guards RegisterForAdsCallbacks so that repeated Ok calls do not attach the AdColony
    /// lambdas twice, which would make each handler run more than once per event.
    /// </summary>
    bool isAdcolonyCallBacksRegistered;

    void Awake()
    {
        instance = this;

    }

    public void SetGDPRActivation()
    {
        // With the toggle on, consent is stored as 1, the button is enabled, and Chartboost and
        // AppLovin may use personal data; with it off, 0 is stored, the button is disabled, and
        // both are restricted. Start and RequestInterstitial read the stored value later.
        if (GDPRDialoge.transform.GetChild(2).GetComponent<Toggle>().isOn == true)
        {
            GDPRDialoge.transform.GetChild(3).GetComponent<Button>().interactable = true;
            PlayerPrefs.SetInt("GDPRPolicy", 1);
            Chartboost.restrictDataCollection(false);
            AppLovin.SetHasUserConsent("true");
        }
        else
        {
            GDPRDialoge.transform.GetChild(3).GetComponent<Button>().interactable = false;
            PlayerPrefs.SetInt("GDPRPolicy", 0);
            Chartboost.restrictDataCollection(true);
            AppLovin.SetHasUserConsent("false");
        }
    }

    public void Ok()
    {
        // Ok is public and is also called from Start, so it can run more than once; InitAllAds
        // repeats its work on every call, but the callback flag keeps the AdColony handlers
        // single.
        GDPRDialoge.SetActive(false);
        InitAllAds();
        if (isAdcolonyAdded)
        {
            ConfigureAds();
            if (!isAdcolonyCallBacksRegistered)
            {
                isAdcolonyCallBacksRegistered = true;
                RegisterForAdsCallbacks();
            }
        }

    }

    // Use this for initialization
    IEnumerator Start()
    {
        // GetInt returns 0 when the key is missing, so a first launch skips this branch and leaves
        // start-up to a later Ok call.
        if (PlayerPrefs.GetInt("GDPRPolicy") == 1)
        {
            GDPRDialoge.SetActive(false);
            yield return new WaitForSeconds(1f);
            Ok();
        }
    }

    public void InitAllAds()
    {
        // With remove_ads at 1, no banner, interstitial, AppLovin, Chartboost caching or Unity Ads
        // setup happens, but rewarded video below still initializes when RewardedVideoActive is
        // set.
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            RequestBanner();
            RequestInterstitial();
            InitApplovin();
            Chartboost.setAutoCacheAds(true);
            InitUnityAd();
        }

        if (RewardedVideoActive)
        {
            InitApplovinRewardedVideo();
        }
    }

    void ConfigureAds()
    {

        // Optional user metadata
        var options = new AppOptions();
        options.UserId = "foo";
        // Allow ads in every screen orientation
        options.AdOrientation = AdOrientationType.AdColonyOrientationAll;

        // Configure AdColony in your launch handler
        string[] zoneIds = new string[] { adcolonyInterstitialid_Android };
        // The app is registered with AdColony using the Android app id and only the Android
        // interstitial zone, and success is reported through OnConfigurationCompleted.
        AdColony.Ads.Configure(adcolonyAppid_Android, options, zoneIds);  // configure app
    }

    // ADCOLONY
    void RegisterForAdsCallbacks()
    {
        Debug.Log("register all call backs");

        // AdColony.Ads.OnConfigurationCompleted is triggered when configuration completes successfully
        Ads.OnConfigurationCompleted += (List<Zone> zones_) =>
        {
            Debug.Log("AdColony.Ads.OnConfigurationCompleted called");
            // A null or empty zone list leaves AdColony uninitialized, and no ad is requested.
            if (zones_ == null || zones_.Count <= 0)
            {
                return;
            }

            IsAdColonyInitialized = true;
            // Request an interstitial ad
            RequestAdcolony_Interstitial();

        };

        AdColony.Ads.OnRequestInterstitial += (AdColony.InterstitialAd ad_) =>
        {
            adcolony_Ad = ad_;
            IsAdColonyAvailable = true;
            Debug.Log("AdColony.Ads.OnRequestInterstitial called");
        };


        // AdColony.Ads.OnRequestInterstitialFailedWithZone is triggered when an ad fails to load
        Ads.OnRequestInterstitialFailedWithZone += (string zoneId) =>
        {
            Debug.Log("AdColony.Ads.OnRequestInterstitialFailedWithZone called, zone: " + zoneId);

            IsAdColonyAvailable = false;

        };


        // AdColony.Ads.OnExpiring is triggered when a new ad is required to show
        Ads.OnExpiring += (AdColony.InterstitialAd ad_) =>
        {
            // An expired ad can no longer be shown, so availability is cleared and a replacement
            // is requested.
            IsAdColonyAvailable = false;
            RequestAdcolony_Interstitial();

            Debug.Log("AdColony.Ads.OnExpiring called");
        };


        Ads.OnRewardGranted += (string zoneId, bool success, string name, int amount) =>
        {
            // After every reward callback, whether success is true or false, availability is
            // cleared and a new interstitial is requested.
            IsAdColonyAvailable = false;
            RequestAdcolony_Interstitial();

            Debug.Log("AdColony.Ads.OnRewardGranted called" +
                      "\n\tzoneId: " + zoneId +
                      "\n\tsuccess: " + success +
                      "\n\tname: " + name +
                      "\n\tamount: " + amount);
        };
    }

    private void RequestAdcolony_Interstitial()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            Ads.RequestInterstitialAd(adcolonyInterstitialid_Android); // make a request (will load new ad if previous has expired)
        }
    }

    public void ShowAdcoloy_Interstitial()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            // A request is made before availability is checked, so a call with no ad ready still
            // starts a load that a later call can show.
            RequestAdcolony_Interstitial();

            if (IsAdColonyAvailable)
            {
                if (adcolony_Ad != null)
                {
                    AdColony.Ads.ShowAd(adcolony_Ad);
                }
            }
            else
            {
                Debug.Log("adcolony interstitial Not Avaiable");
            }
        }
    }


    /// unity ads

    void InitUnityAd()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            Advertisement.Initialize(UnityAd_AndroidId);
        }

    }

    public void ShowUnityAd()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            // When Unity Ads has nothing ready, AppLovin's interstitial is shown instead, and both
            // paths call InitUnityAd again with the same Android id.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                InitUnityAd();
            }
            else
            {
                InitUnityAd();
                ShowAppLovin();
            }
        }

    }


    ///  Applovin


    void InitApplovin()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            if (TestAdsEnable)
            {
                AppLovin.SetTestAdsEnabled("true"); // to disble set false , to get test ads set true 
            }
            // The listener is named ApplovinCustomEvents, matching the component whose
            // onAppLovinEventReceived mutes audio while an interstitial is shown and preloads the
            // next one when it closes.
            AppLovin.SetUnityAdListener("ApplovinCustomEvents");
            AppLovin.InitializeSdk();
            AppLovin.PreloadInterstitial();
        }
    }

    void InitApplovinRewardedVideo()
    {
        AppLovin.InitializeSdk();
        AppLovin.LoadRewardedInterstitial();
    }

    /// <summary>
    /// This returns true only when a rewarded ad is ready; otherwise it starts a fresh load and
    /// returns false, so callers can ask again later.
    /// </summary>
    public bool CheckRewardedVideoIsAvailable()
    {
        if (AppLovin.IsIncentInterstitialReady())
        {
            return true;
        }
        else
        {
            InitApplovinRewardedVideo();
            return false;
        }
    }

    void ShowApplovinRewardedVideo()
    {

        AppLovin.ShowRewardedInterstitial();
        AppLovin.LoadRewardedInterstitial();
    }

    public void ShowRewardedVideo()
    {
        if (AppLovin.IsIncentInterstitialReady())
        {
            ShowApplovinRewardedVideo();
        }
        else
        {
            // When no ad is ready, nothing is shown and the call only starts loading one.
            InitApplovinRewardedVideo();
        }
    }

    public void ShowAppLovin()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            AppLovin.ShowInterstitial();
        }

    }

    void SetChartboostEvents()
    {
        Chartboost.didInitialize += didInitialize;
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;

    }

    public void ShowChartBoost()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {

            // Chartboost handlers are attached only on the first show, so the fallback in
            // didFailToLoadInterstitial is not wired before then.
            if (!isHandlleChartboostEvent)
            {
                SetChartboostEvents();
                isHandlleChartboostEvent = true;
            }
            Chartboost.showInterstitial(CBLocation.Default);

        }

    }

    // Success callback for when the SDK has initialized
    void didInitialize(bool status)
    {
        Debug.Log(string.Format("didInitialize: {0}", status));
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
        // This falls back to AdMob, and if AdMob's interstitial is not loaded either,
        // ShowInterstitial in turn shows AppLovin's.
        ShowInterstitial();
    }

    void didDismissInterstitial(CBLocation location)
    {
        Debug.Log("didDismissInterstitial: " + location);
    }

    void didCloseInterstitial(CBLocation location)
    {
        Debug.Log("didCloseInterstitial: " + location);
    }

    void didClickInterstitial(CBLocation location)
    {
        Debug.Log("didClickInterstitial: " + location);
    }

    void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("didCacheInterstitial: " + location);
    }


    /// admob

    public void HideBanner()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1 && bannerView != null)
        {
            bannerView.Hide();
        }

    }

    void RequestBanner()
    {
        string BannerId = "";
        // When TestAdsEnable is set, a fixed test ad unit id replaces BannerAndroidId, and
        // RequestInterstitial uses the same switch.
        if (TestAdsEnable)
        {
            BannerId = "ca-app-pub-3940256099942544/6300978111";
        }
        else
        {
            BannerId = BannerAndroidId;

        }

        // The static banner is built only once, and later calls load a new request into the same
        // view and show it again.
        if (bannerView == null)
        {
            bannerView = new BannerView(BannerId, AdSize.SmartBanner, AdPosition.Top);
        }

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Show();

    }

    void RequestInterstitial()
    {
        string InterstitialId = "";
        if (TestAdsEnable)
        {
            InterstitialId = "ca-app-pub-3940256099942544/1033173712";

        }
        else
        {
            InterstitialId = InterstitialAndroidId;

        }


        // Every call replaces the previous interstitial with a new object, so each show is
        // followed by a fresh load.
        interstitial = new GoogleMobileAds.Api.InterstitialAd(InterstitialId);


        AdRequest request = null;
        // The npa extra asks AdMob for non-personalized ads: stored consent of 1 sends "0", while
        // anything else, including no stored value, sends "1".
        if (PlayerPrefs.GetInt("GDPRPolicy") == 1)
        {
            request = new AdRequest.Builder().AddExtra("npa", "0").Build();
        }
        else
        {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }
        interstitial.LoadAd(request);



    }

    public void ShowInterstitial()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            // For example, if AdMob has not finished loading, AppLovin's interstitial is shown
            // instead and AdMob starts loading again for the next call.
            if (interstitial != null && interstitial.IsLoaded())
            {
                interstitial.Show();

                RequestInterstitial();
            }
            else
            {
                ShowAppLovin();
                RequestInterstitial();
            }
        }
    }

    /// <summary>
    /// These handlers match AdMob's interstitial event signatures, and only a load failure changes
    /// behaviour, by showing AppLovin's interstitial.
    /// </summary>
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        print("Interstitialload success: " + args.ToString());
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Interstitial Failed to load: " + args.Message);
        ShowAppLovin();
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        print("Interstitial opens/Clicked: " + args.ToString());
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        print("Interstitial closed: " + args.ToString());
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
        print("ad click caused the user to leave the application" + args.ToString());
    }

    public void RateUs()
    {
        Application.OpenURL(rateUsLink);
    }

    public void MoreApps()
    {
        Application.OpenURL(moreAppsLink);
    }

    public void PrivacyPolicy()
    {

        // If none of the three flags is set, no page opens.
        if (is3BeesGame)
        {
            Application.OpenURL(bees_PrivacyPloicyURL);



        }
        else if (is3CoderGame)
        {
            Application.OpenURL(coder_PrivacyPloicyURL);


        }
        else if (isCrazyGame)
        {
            Application.OpenURL(crazy_PrivacyPloicyURL);


        }

    }

    public void DestroyAllAds()
    {
        // Nulling the banner lets a later RequestBanner build a new view, while the interstitial
        // is destroyed but its reference is kept until RequestInterstitial replaces it.
        if (bannerView != null)
        {
            bannerView.Hide();
            bannerView.Destroy();
            bannerView = null;
        }

        if (interstitial != null)
        {

            interstitial.Destroy();
        }
    }
}
