/*
 * Drives the main menu scene through text commands and checks its stored settings, toggle visuals,
 * music sources, dialogs, scene changes and the log of ad-network and URL calls. Each test runs
 * against the shared GameTest helpers: Run feeds commands such as click, set, key and wait, and
 * Active, Get and Obj look up scene objects. Settings changes are checked twice, once in
 * PlayerPrefs and once in which On/Off objects are shown. Log checks read Printed() after the
 * steps of interest, and several tests call it first with the result ignored so that the later
 * read covers the later steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Command prefix that clicks a method on the menu object; the method name and an optional
    /// argument are appended to it.
    /// </summary>
    const string Menu = "click MainMenuScipt MainMenuScipt.";
    /// <summary>
    /// Same kind of prefix for the ads button object, so each test can name only the ad call it
    /// wants.
    /// </summary>
    const string Ads = "click AdsButtoncalling AdsButtoncalling.";

    /// <summary>
    /// Reads the three stored settings in a fixed order (traction, sound, music), so one tuple
    /// comparison checks all of them.
    /// </summary>
    static (int, int, int) Settings() => (PlayerPrefs.GetInt("traction"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("music"));

    [Fact]
    public void MenuStartWritesDefaultsMirrorsThemAndShowsTheSplashOnce()
    {
        // A fresh menu stores traction 1 and sound and music 0, and the 0 values show the On
        // objects.
        Assert.Equal((1, 0, 0), Settings());
        Assert.True(Active("TAuto") && !Active("TManual") && Active("soundOn") && !Active("soundOff") && Active("musicOn") && !Active("musicOff"));
        Assert.True(Get<AudioSource>("backGroundMusicSource").isPlaying);
        Assert.True(Active("splash"));
        // The splash is still shown at 2.4 seconds and gone by 2.5, which brackets its timeout.
        Run("wait 2.4");
        Assert.True(Active("splash"));
        Run("wait 0.1");
        Assert.False(Active("splash"));
        // Leaving for mode selection and coming back reloads scene 0, and the splash must not
        // appear a second time.
        Run(Menu + "PlayClicked PlayButton", "wait 1", "click ModeSelection ModeSelection.Back");
        Assert.Equal(0, Engine.Scene);
        Assert.False(Active("splash"));
    }

    [Fact]
    public void StoredSettingsAreMirroredWhenTheMenuOpensAgain()
    {
        // Flips all three settings, then reopens the menu so the checks below test the mirroring
        // on start rather than the click handlers.
        Run(Menu + "SoundBtn", Menu + "MusicBtn", Menu + "TransmissionNext", Menu + "PlayClicked PlayButton", "wait 1", "click ModeSelection ModeSelection.Back");
        Assert.True(!Active("TAuto") && Active("TManual") && !Active("soundOn") && Active("soundOff") && !Active("musicOn") && Active("musicOff"));
        Assert.False(Get<AudioSource>("backGroundMusicSource").isPlaying || Get<AudioSource>("generalMusicSource").isPlaying);
    }

    [Fact]
    public void SettingsDialogOpensClosesAndFlipsTheStoredSettings()
    {
        Run(Menu + "SettingBtn");
        Assert.True(Active("SettingDialoge") && Get<Animator>("SettingDialoge").GetBool("in"));
        Run(Menu + "SettingDialogeClose");
        // Closing sets the out trigger while the dialog stays active, and it is deactivated only
        // after the half-second wait.
        Assert.True(Active("SettingDialoge") && Get<Animator>("SettingDialoge").GetBool("out"));
        Run("wait 0.5");
        Assert.False(Active("SettingDialoge"));
        Run(Menu + "SoundBtn", Menu + "MusicBtn", Menu + "TransmissionNext");
        // One click each moves the values from (1, 0, 0) to (2, 1, 1).
        Assert.Equal((2, 1, 1), Settings());
        Assert.True(!Active("TAuto") && Active("TManual") && !Active("soundOn") && Active("soundOff") && !Active("musicOn") && Active("musicOff"));
        Assert.False(Get<AudioSource>("backGroundMusicSource").isPlaying || Get<AudioSource>("generalMusicSource").isPlaying);
        // A second round of clicks goes back to (1, 0, 0) and restarts both music sources.
        Run(Menu + "SoundBtn", Menu + "MusicBtn", Menu + "TransmissionNext");
        Assert.Equal((1, 0, 0), Settings());
        Assert.True(Active("TAuto") && Active("soundOn") && Active("musicOn"));
        Assert.True(Get<AudioSource>("backGroundMusicSource").isPlaying && Get<AudioSource>("generalMusicSource").isPlaying);
    }

    [Fact]
    public void PlayAnimatesOutShowsOneAdAndLoadsModeSelection()
    {
        Consent();
        Printed();
        // Play is clicked twice on purpose; the log must still hold only one interstitial.
        Run(Menu + "PlayClicked PlayButton", Menu + "PlayClicked PlayButton");
        var log = Printed();
        Assert.Contains("sound clickSound", log);
        Assert.Equal(1, Count(log, "AppLovin: interstitial shown"));
        Assert.True(Get<Animator>("MainMenuScipt").GetBool("out"));
        // The button is scaled to 0.8 when pressed, and the scene switch comes between 0.5 and 0.6
        // seconds.
        Assert.Equal(0.8f, Obj("PlayButton").transform.localScale.x);
        Run("wait 0.5");
        Assert.Equal(0, Engine.Scene);
        Run("wait 0.1");
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void BackKeyAndExitButtonsOpenTheExitDialogWithAnAdAndQuit()
    {
        Run("key escape");
        Assert.True(Active("ExitDialoge"));
        Run(Menu + "ExitNo");
        Assert.False(Active("ExitDialoge"));
        // With the dialog open, a second escape quits instead of opening the dialog again.
        Run("key escape", "key escape");
        Assert.True(Engine.Quit);
        Run(Menu + "ExitNo", Menu + "ExitBtn");
        Assert.True(Active("ExitDialoge"));
        Run(Menu + "ExitYes");
        var log = Printed();
        // Counted across the test: escape, escape again and the exit button each show an
        // interstitial (3), while the second escape and ExitYes each quit (2).
        Assert.Equal(3, Count(log, "AppLovin: interstitial"));
        Assert.Equal(2, Count(log, "Application.Quit"));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Run(Menu + "MoreApps PlayButton", Menu + "feedBack PlayButton", Menu + "ProLink", Menu + "OpenOtherLink https://store.example/other");
        var log = Printed();
        foreach (var url in new[] { "developer/more-apps", "app/rate-us", "app/pro-version", "other" })
            Assert.Contains("OpenURL https://store.example/" + url, log);
    }

    [Fact]
    public void ConsentToggleGatesOkAndOkStartsEveryNetwork()
    {
        // After two seconds the consent dialog is up, and Ok stays disabled until the toggle is
        // on.
        Run("wait 2");
        Assert.True(Active("GDPRDialoge"));
        Assert.False(Get<Button>("Ok").interactable);
        Run("set Toggle Toggle.isOn true", "click AdsManager AdsManager.SetGDPRActivation");
        Assert.True(Get<Button>("Ok").interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("GDPRPolicy"));
        // Each toggle change stores GDPRPolicy and passes the matching consent to two networks, in
        // this order.
        Assert.Contains("Chartboost: data collection allowed\nAppLovin: user consent true", Printed());
        Run("set Toggle Toggle.isOn false", "click AdsManager AdsManager.SetGDPRActivation");
        Assert.False(Get<Button>("Ok").interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("GDPRPolicy"));
        Assert.Contains("Chartboost: data collection restricted\nAppLovin: user consent false", Printed());
        Consent();
        Assert.False(Active("GDPRDialoge"));
        // After consent, each ads-button call reaches its own network; the interstitial carries
        // npa=0 because the stored consent is 1.
        Run(Ads + "ShowInterstitial", Ads + "ShowChartBoost", Ads + "ShowUnityAd", Ads + "ShowApplovin", Ads + "ShowAdcoloyInterstitial", Ads + "ShowApplovinRewarded");
        var log = Printed();
        foreach (var line in new[] { "AdMob: banner shown", "AdMob: interstitial shown npa=0", "Chartboost: interstitial shown", "Unity Ads: video shown",
            "AppLovin: interstitial shown", "AdColony: interstitial shown in zone adcolony-zone", "AppLovin: rewarded video shown" })
            Assert.Contains(line, log);
    }

    [Fact]
    public void OnlyAStoredConsentOfOneAsksForPersonalisedAdsAndSkipsTheDialogLater()
    {
        // Confirming with the toggle off stores 0, and the interstitial then asks for
        // non-personalised ads with npa=1.
        Run("set Toggle Toggle.isOn false", "click AdsManager AdsManager.SetGDPRActivation", "click AdsManager AdsManager.Ok", Ads + "ShowInterstitial");
        Assert.Contains("AdMob: interstitial shown npa=1", Printed());
        Run("set Toggle Toggle.isOn true", "click AdsManager AdsManager.SetGDPRActivation", Menu + "PlayClicked PlayButton", "wait 1", "click ModeSelection ModeSelection.Back");
        Assert.False(Active("GDPRDialoge"));
        Printed();
        // The dialog is skipped on return, and the banner appears only between 0.9 and 1 second
        // after the menu opens.
        Run("wait 0.9");
        Assert.DoesNotContain("banner shown", Printed());
        Run("wait 0.1", Ads + "ShowInterstitial");
        var log = Printed();
        Assert.Contains("AdMob: banner shown", log);
        Assert.Contains("AdMob: interstitial shown npa=0", log);
    }

    [Fact]
    public void ManagerCallsAndAppLovinEventsReachTheirNetworksAndAddresses()
    {
        Consent();
        // After consent, a rewarded video is already reported as available.
        Assert.True(AdsManager.instance.CheckRewardedVideoIsAvailable());
        // Volume is lowered first so the check below shows that the shown-and-closed ad events set
        // it back to 1.
        AudioListener.volume = 0.5f;
        Printed();
        Run(Ads + "HideBanner", Ads + "ShowApplovin", "click AdsManager AdsManager.RateUs", "click AdsManager AdsManager.MoreApps", "click AdsManager AdsManager.PrivacyPolicy",
            "click AdsManager AdsManager.DestroyAllAds", "click AdsManager AdsManager.ShowInterstitial",
            "click ApplovinCustomEvents ApplovinCustomEvents.onAppLovinEventReceived LOADINTERFAILED");
        var log = Printed();
        Assert.Equal(1f, AudioListener.volume);
        foreach (var line in new[] { "AdMob: banner hidden", "AppLovin: interstitial shown\nApplovin Ad was shown pause the game\nApplovin ad is closed\nAn applovin interstitial ad was successfully loaded.",
            "OpenURL https://store.example/app/rate-us", "OpenURL https://store.example/developer/more-apps", "OpenURL https://docs.example/privacy-policy-a",
            "An applovin interstitial ad failed to load.\nAn applovin interstitial ad was successfully loaded.", "AdColony: interstitial shown" })
            Assert.Contains(line, log);
        // After DestroyAllAds, ShowInterstitial does not reach the first network; the log shows
        // the interstitial coming from another network.
        Assert.DoesNotContain("AdMob: interstitial shown", log);
        // InitAllAds brings the banner back after the destroy above.
        Run("click AdsManager AdsManager.InitAllAds");
        Assert.Contains("AdMob: banner shown", Printed());
    }

    [Fact]
    public void AdsFallBackToTheNextNetworkAndRewardedVideoReloads()
    {
        // The first availability check reports false and the second true.
        Assert.False(AdsManager.instance.CheckRewardedVideoIsAvailable());
        Assert.True(AdsManager.instance.CheckRewardedVideoIsAvailable());
        // Both ids are set with no value given, and the checks below expect the ad calls to end in
        // the next network's interstitial.
        Run("set AdsManager AdsManager.InterstitialAndroidId", "set AdsManager AdsManager.UnityAd_AndroidId");
        Consent();
        // With auto caching off, the first network has nothing cached, so the log shows its
        // failure before the fallback.
        ChartboostSDK.Chartboost.setAutoCacheAds(false);
        Printed();
        Run(Ads + "ShowChartBoost");
        Assert.Contains("Chartboost: interstitial not available\ndidFailToLoadInterstitial: NoAdFound at location Default\nAppLovin: interstitial shown", Printed());
        Run(Ads + "ShowUnityAd");
        Assert.Contains("AppLovin: interstitial shown", Printed());
        // Two rewarded calls in a row both show, so the video is ready again after the first one.
        Run(Ads + "ShowApplovinRewarded", Ads + "ShowApplovinRewarded");
        Assert.Equal(2, Count(Printed(), "AppLovin: rewarded video shown"));
    }

    [Fact]
    public void RemoveAdsBlocksEveryAdButRewardedVideo()
    {
        // The flag is stored before the menu acts on it; every interstitial and banner call must
        // then stay silent while rewarded video still plays.
        PlayerPrefs.SetInt("remove_ads", 1);
        Consent();
        Run(Ads + "ShowInterstitial", Ads + "ShowChartBoost", Ads + "ShowUnityAd", Ads + "ShowApplovin", Ads + "ShowAdcoloyInterstitial", Ads + "HideBanner", Ads + "ShowApplovinRewarded");
        var log = Printed();
        foreach (var network in new[] { "AdMob", "Chartboost: interstitial", "Unity Ads", "AppLovin: interstitial", "AdColony" })
            Assert.DoesNotContain(network, log);
        Assert.Contains("AppLovin: rewarded video shown", log);
    }
}
