/*
 * Each public method forwards one ad action, either hiding the banner or showing a network's
 * interstitial or rewarded video, to the AdsManager.instance singleton, so an AdsManager must have
 * run Awake before any of them is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsButtoncalling : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

    public void HideBanner()
    {
        AdsManager.instance.HideBanner();
    }

    public void ShowInterstitial()
    {
        AdsManager.instance.ShowInterstitial();
    }

    public void ShowApplovin()
    {
        AdsManager.instance.ShowAppLovin();
    }

    public void ShowApplovinRewarded()
    {
        // This uses AppLovin's rewarded video, which AdsManager shows only when it is already
        // loaded.
        AdsManager.instance.ShowRewardedVideo();
    }

    public void ShowChartBoost()
    {
        AdsManager.instance.ShowChartBoost();
    }

    public void ShowUnityAd()
    {
        AdsManager.instance.ShowUnityAd();
    }

    public void ShowAdcoloyInterstitial()
    {
        AdsManager.instance.ShowAdcoloy_Interstitial();
    }

    public void ShowAdcoloyRewardedVideo()
    {
    }
}
