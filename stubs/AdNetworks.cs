// Stand-ins for the ad networks' Unity SDKs: Google Mobile Ads (AdMob), AdColony, Chartboost, AppLovin
// and Unity Ads. No network and no real ads: each prints one line for an ad shown, hidden or not
// available, so a run shows which network served.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleMobileAds.Api
{
    public enum AdSize { SmartBanner }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public Dictionary<string, string> Extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        readonly string unitId;
        bool loaded, destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unitId = adUnitId; }

        /// <summary>A destroyed banner never loads again.</summary>
        public void LoadAd(AdRequest request) => loaded = unitId != "" && !destroyed;
        public void Show() => Console.WriteLine(loaded ? "AdMob: banner shown" : "AdMob: banner not available");
        public void Hide() => Console.WriteLine("AdMob: banner hidden");
        public void Destroy() => (loaded, destroyed) = (false, true);
    }

    public class InterstitialAd
    {
        readonly string unitId;
        AdRequest loaded;

        public InterstitialAd(string adUnitId) { unitId = adUnitId; }

        /// <summary>
        /// Loads at once and raises no event; the real SDK loads over the network and reports
        /// through events such as OnAdLoaded.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = unitId == "" ? null : request;
        public bool IsLoaded() => loaded != null;
        public void Destroy() => loaded = null;

        public void Show()
        {
            if (loaded == null)
            {
                Console.WriteLine("AdMob: interstitial not available");
                return;
            }
            Console.WriteLine("AdMob: interstitial shown " + string.Join(" ", loaded.Extras.Select(e => e.Key + "=" + e.Value)));
            loaded = null;
        }
    }
}

namespace AdColony
{
    public enum AdOrientationType { AdColonyOrientationAll }

    public class AppOptions
    {
        public string UserId;
        public AdOrientationType AdOrientation;
    }

    public class Zone
    {
        public string Identifier;
    }

    public class InterstitialAd
    {
        public string ZoneId;
    }

    public static class Ads
    {
        static List<string> zones;

        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<string> OnRequestInterstitialFailedWithZone;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<string, bool, string, int> OnRewardGranted;

        public static void Configure(string appId, AppOptions options, params string[] zoneIds)
        {
            zones = zoneIds.Where(z => !string.IsNullOrEmpty(z)).ToList();
            // Reports at once, inside Configure, after dropping empty zone ids; the real SDK
            // completes configuration asynchronously.
            OnConfigurationCompleted?.Invoke(zones.Select(z => new Zone { Identifier = z }).ToList());
        }

        public static void RequestInterstitialAd(string zoneId)
        {
            if (zones != null && zones.Contains(zoneId)) OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
            else OnRequestInterstitialFailedWithZone?.Invoke(zoneId);
        }

        public static void ShowAd(InterstitialAd ad) => Console.WriteLine("AdColony: interstitial shown in zone " + ad.ZoneId);
    }
}

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public enum CBImpressionError { NoAdFound }

    public static class Chartboost
    {
        static bool autoCache;

        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial;

        public static void restrictDataCollection(bool shouldRestrict) =>
            Console.WriteLine("Chartboost: data collection " + (shouldRestrict ? "restricted" : "allowed"));

        public static void setAutoCacheAds(bool autoCacheAds) => autoCache = autoCacheAds;

        /// <summary>Shows when auto-caching is on, else reports a failed load.</summary>
        public static void showInterstitial(CBLocation location)
        {
            if (autoCache)
            {
                // The real SDK raises didDismissInterstitial and didCloseInterstitial when the ad
                // closes; this stub never raises them, nor didCacheInterstitial.
                Console.WriteLine("Chartboost: interstitial shown");
                return;
            }
            Console.WriteLine("Chartboost: interstitial not available");
            didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool ready;

        /// <summary>
        /// Ready at once for any non-empty id, whereas the real SDK is ready only after it has
        /// loaded an ad.
        /// </summary>
        public static void Initialize(string gameId) => ready = !string.IsNullOrEmpty(gameId);
        public static bool IsReady() => ready;
        public static void Show() => Console.WriteLine(ready ? "Unity Ads: video shown" : "Unity Ads: video not available");
    }
}

/// <summary>
/// Sends its events as SendMessage("onAppLovinEventReceived", text) to the listener object, if one is open.
/// </summary>
public static class AppLovin
{
    static bool initialised, loaded, rewardedLoaded;
    static string listener;

    public static void SetHasUserConsent(string hasUserConsent) => Console.WriteLine("AppLovin: user consent " + hasUserConsent);
    public static void SetTestAdsEnabled(string enabled) => Console.WriteLine("AppLovin: test ads " + enabled);
    public static void SetUnityAdListener(string gameObjectToNotify) => listener = gameObjectToNotify;
    public static void InitializeSdk() => initialised = true;

    public static void PreloadInterstitial()
    {
        if (!initialised) return;
        loaded = true;
        Send("LOADEDINTER");
    }

    /// <summary>The stand-in's ad closes at once, so HIDDENINTER follows DISPLAYEDINTER.</summary>
    public static void ShowInterstitial()
    {
        if (!loaded)
        {
            Console.WriteLine("AppLovin: interstitial not available");
            return;
        }
        loaded = false;
        Console.WriteLine("AppLovin: interstitial shown");
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial() => rewardedLoaded |= initialised;
    public static bool IsIncentInterstitialReady() => rewardedLoaded;

    public static void ShowRewardedInterstitial()
    {
        Console.WriteLine(rewardedLoaded ? "AppLovin: rewarded video shown" : "AppLovin: rewarded video not available");
        rewardedLoaded = false;
    }

    static void Send(string ev)
    {
        if (listener != null) UnityEngine.GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", ev);
    }
}
