/*
 * Checks the level flow from the objective dialog to the end dialogs: target texts, time scale and
 * volume while paused, the back key, settings, steering choice, progress and cash kept in
 * PlayerPrefs, the rating prompt, the parking bar and restarts. Progress and Steering gather
 * several values into tuples so one Assert.Equal compares them at once, and UI holds the prefix
 * shared by every in-level button click.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    const string UI = "click Generic_UI_Controllers Generic_UI_Controllers.";

    /// <summary>
    /// A key never written reads as 0 through GetInt.
    /// </summary>
    static (int, int, int) Progress() =>
        (PlayerPrefs.GetInt("mode1unlocklevelno"), PlayerPrefs.GetInt("mode1levelno"), PlayerPrefs.GetInt("cash"));

    static (bool, bool, bool) Steering() => (Constants.isSteeringWheel, Constants.isSteerButton, Constants.isSteertilt);

    [Fact]
    public void CityLevelStartPlacesTheCreatureAndFillsTheTargets()
    {
        ToLevel(2);
        // Level 2's quotas are 1, 2, 3, 1 and 0, so after ObjectiveOk the overall target reads 0 /
        // 7, their sum.
        Assert.Equal(new[] { "0 / 1", "0 / 2", "0 / 3", "0 / 1", "0 / 0" },
            new[] { Text("human"), Text("vehicle"), Text("pole"), Text("tree"), Text("building") });
        Assert.True(Get<Animator>("ObjectiveDialoge").GetBool("zoomin"));
        // The objective dialog zooms in with time stopped at scale 0.
        Assert.Equal(0, Time.timeScale);
        Run(UI + "ObjectiveOk", "wait 0.5");
        Assert.Equal("0 / 7", Text("targetText"));
        var spawns = new HashSet<float>();
        for (int i = 0; i < 40; i++)
        {
            // Forty restarts record the player's x; the set must be exactly 0, 10 and 20, so each
            // of three spawn points must come up at least once and no other x may appear.
            spawns.Add(Obj("Player").transform.position.x);
            Run("click GameController GameController.Restart");
        }
        Assert.Equal(new HashSet<float> { 0, 10, 20 }, spawns);
    }

    [Fact]
    public void JungleLevelStartActivatesItsLevelAndFillsTheAnimalTargets()
    {
        ToLevel(3, "Jungle");
        // Jungle levels load scene 4, and only the chosen level's object is active.
        Assert.Equal(4, Engine.Scene);
        Assert.True(Active("Level3") && !Active("Level2") && !Active("Level4"));
        Assert.Equal(new[] { "0 / 2", "0 / 0", "0 / 1", "0 / 0", "0 / 1", "0 / 0" },
            new[] { Text("Gorila"), Text("Bear"), Text("Elephant"), Text("Hipo"), Text("Lion"), Text("Zebra") });
        Assert.True(Get<Animator>("ObjectiveDialoge").GetBool("zoomin"));
    }

    [Fact]
    public void ObjectiveOkResumesAndOpensHowToPlayOnceAndSteeringChoosesOneControl()
    {
        ToLevel(1);
        Run(UI + "ObjectiveOk");
        Assert.Equal(1, Time.timeScale);
        // The first ObjectiveOk resumes time and opens the how-to-play dialog; picking a steering
        // closes it.
        Assert.True(Get<Animator>("ObjectiveDialoge").GetBool("zoomout") && Active("HowToPlayDialoge"));
        Run(UI + "SwitchSteer 1");
        Assert.False(Active("HowToPlayDialoge"));
        // Each SwitchSteer value sets exactly one of the three flags in Constants and clears the
        // other two.
        Assert.Equal((true, false, false), Steering());
        Run(UI + "SwitchSteer 2");
        Assert.Equal((false, true, false), Steering());
        Run(UI + "SwitchSteer 3", "wait 1");
        Assert.Equal((false, false, true), Steering());
        // A second after the last choice the zoomout flag is off again.
        Assert.False(Get<Animator>("ObjectiveDialoge").GetBool("zoomout"));
        Run(UI + "ShowObjective");
        Assert.True(Get<Animator>("ObjectiveDialoge").GetBool("zoomin"));
        Assert.Equal(0, Time.timeScale);
        Run(UI + "ObjectiveOk");
        // Once the dialog has been seen, a later ObjectiveOk does not reopen it.
        Assert.False(Active("HowToPlayDialoge"));
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndShowsChartboostThenResumes()
    {
        // Consent comes before Play, as in every test here that expects an ad line in the output.
        Consent();
        Play();
        Printed();
        Run(UI + "GamePause true");
        Assert.True(Active("PauseDialoge"));
        // Pausing stops time, mutes the listener and stops both music sources; unpausing restores
        // both values to 1 and plays the sources again.
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.False(Get<AudioSource>("backGroundMusicSource").isPlaying || Get<AudioSource>("generalMusicSource").isPlaying);
        Assert.Contains("Chartboost: interstitial shown", Printed());
        Run(UI + "GamePause false");
        Assert.False(Active("PauseDialoge"));
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Assert.True(Get<AudioSource>("backGroundMusicSource").isPlaying && Get<AudioSource>("generalMusicSource").isPlaying);
    }

    [Fact]
    public void BackKeyPausesWithOneInterstitialUntilAResume()
    {
        Consent();
        Play();
        Printed();
        // Two back presses in a row give one pause and one interstitial line; after a resume, one
        // press shows one again, but pausing with the button first leaves the next press with
        // none.
        Run("key escape", "key escape");
        Assert.True(Active("PauseDialoge"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count(Printed(), "AdMob: interstitial shown"));
        Run(UI + "GamePause false", "key escape");
        Assert.Equal(1, Count(Printed(), "AdMob: interstitial shown"));
        Run(UI + "GamePause false", UI + "GamePause true", "key escape");
        Assert.Equal(0, Count(Printed(), "AdMob: interstitial shown"));
    }

    [Fact]
    public void BackKeyDoesNothingAfterTheLevelEndedAndPausesAgainInTheNext()
    {
        Play();
        Raise("GameFailEvent");
        Run("key escape");
        // After a fail the back key is ignored until a restart and ObjectiveOk start play again.
        Assert.False(Active("PauseDialoge"));
        Run(UI + "GameRestart", UI + "ObjectiveOk", "key escape");
        Assert.True(Active("PauseDialoge"));
    }

    [Fact]
    public void InLevelSettingsToggleTheDialogAndFlipSoundAndMusic()
    {
        Play();
        Run(UI + "SettingDialogeClose");
        // The same button opens and closes the settings, pausing time while they are open.
        Assert.True(Active("SettingDialoge"));
        Assert.Equal(0, Time.timeScale);
        Run(UI + "SettingDialogeClose");
        Assert.False(Active("SettingDialoge"));
        Assert.Equal(1, Time.timeScale);
        Run(UI + "SoundBtn", UI + "MusicBtn");
        // Each button flips its pref between 0 and 1; at 1 the Off icon is the one shown.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("music")));
        Assert.True(!Active("soundOn") && Active("soundOff") && !Active("musicOn") && Active("musicOff"));
        Run(UI + "SoundBtn", UI + "MusicBtn");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("music")));
        Assert.True(Active("soundOn") && !Active("soundOff") && Active("musicOn") && !Active("musicOff"));
    }

    [Fact]
    public void LevelCompleteAdvancesRewardsAndLeadsOn()
    {
        Consent();
        Play();
        Printed();
        Raise("GameCompleteEvent");
        Assert.True(Active("GameCompleteDialoge") && Active("NextLevelButton"));
        // Completing level 1 unlocks and selects level 2 and pays 2500 cash, with time and volume
        // at 0.
        Assert.Equal((2, 2, 2500), Progress());
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.Contains("Unity Ads: video shown", Printed());
        Run(UI + "NextLevel");
        // NextLevel loads scene 3 with level 2's vehicle quota of 2 and volume back at 1.
        Assert.Equal((3, "0 / 2"), (Engine.Scene, Text("vehicle")));
        Assert.Equal(1f, AudioListener.volume);
        Raise("GameCompleteEvent");
        Run(UI + "GameCompleteRestart");
        // Restarting after completing level 2 keeps it selected at 2 while the unlock moves to 3.
        Assert.Equal((3, 2), (PlayerPrefs.GetInt("mode1unlocklevelno"), PlayerPrefs.GetInt("mode1levelno")));
        Assert.Equal("0 / 2", Text("vehicle"));
        Run(UI + "GamePause true", UI + "GameRestart");
        // Restarting from the pause menu stays in scene 3, restores volume and hides the pause
        // dialog; MainMenu then goes to scene 0.
        Assert.Equal((3, 1f, false), (Engine.Scene, AudioListener.volume, Active("PauseDialoge")));
        Run(UI + "MainMenu");
        Assert.Equal(0, Engine.Scene);
    }

    [Fact]
    public void CompletingUnlocksOnlyFromTheHighestLevelAndLevelTenHasNoNextLevel()
    {
        Play();
        Raise("GameCompleteEvent");
        Run(UI + "GameCompleteRestart");
        Raise("GameCompleteEvent");
        // Replaying level 1 pays another 2500, giving 5000, but leaves the unlock at 2, as level 1
        // is no longer the highest.
        Assert.Equal((2, 2, 5000), Progress());
        PlayerPrefs.SetInt("mode1unlocklevelno", 10);
        PlayerPrefs.SetInt("mode1levelno", 10);
        Run(UI + "GameRestart");
        Raise("GameCompleteEvent");
        // From level 10 both prefs become 11 and no NextLevel button is offered.
        Assert.Equal((11, 11), (PlayerPrefs.GetInt("mode1unlocklevelno"), PlayerPrefs.GetInt("mode1levelno")));
        Assert.False(Active("NextLevelButton"));
    }

    [Fact]
    public void RatingIsAskedEverySecondCompletionUntilRated()
    {
        Play();
        var asked = new List<bool>();
        for (int i = 0; i < 6; i++)
        {
            Raise("GameCompleteEvent");
            asked.Add(Active("RateUsDialoge"));
            // RateUsLater at the second completion keeps the prompt coming every second time;
            // RateUsOk at the fourth stops it and opens the rating link.
            if (i == 1) Run(UI + "RateUsLater");
            if (i == 3) Run(UI + "RateUsOk");
            Assert.False(Active("RateUsDialoge"));
            Run(UI + "NextLevel");
        }
        // Asked only on completions 2 and 4: every second completion until rated.
        Assert.Equal(new[] { false, true, false, true, false, false }, asked);
        Assert.Contains("OpenURL https://store.example/app/rate-us", Printed());
    }

    [Fact]
    public void FailAndTimeUpShowTheirDialogsAndOnlyTheFirstEndEventCounts()
    {
        Consent();
        Play();
        Printed();
        Raise("GameFailEvent");
        Raise("GameCompleteEvent");
        // The first end event wins: after a fail, a completion event changes neither the dialog
        // nor the progress, which stays (1, 1, 0).
        Assert.True(Active("GameFailDialoge"));
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.Equal((1, 1, 0), Progress());
        Run(UI + "GameRestart");
        Raise("GameTimeUpEvent");
        Raise("GameFailEvent");
        Assert.True(Active("TimeUpDialoge"));
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        // Each of the two ended levels printed the video line once.
        Assert.Equal(2, Count(Printed(), "Unity Ads: video shown"));
    }

    [Fact]
    public void ControlsSwitchToolsShowAndTheParkingBarFillsDrainsAndCompletes()
    {
        Play();
        Run(UI + "SwitchControls");
        // The first switch to tool controls shows the help screen; after it is closed, switching
        // back and forth again does not show it.
        Assert.True(Active("VehicleToolControls") && !Active("VehicleControls") && Active("helpScreen"));
        Run(UI + "HelpScreenCross", UI + "SwitchControls");
        Assert.True(!Active("VehicleToolControls") && Active("VehicleControls") && !Active("helpScreen"));
        Run(UI + "SwitchControls");
        Assert.False(Active("helpScreen"));
        Raise("ToolSelectEvent", "1");
        Raise("StartEngineEvent", "true");
        Raise("ParkingBarActiveEvent", "true");
        // Events with arguments 1 and true show tool 1, the engine-on button and the parking bar.
        Assert.True(Active("Tool1") && Active("EngineOnButton") && Active("parkingBar"));
        var fill = Get<UnityEngine.UI.Image>("parkingFill");
        int completes = 0;
        // The handler counts every GameCompleteEvent raised from here on, so the final check can
        // require exactly one.
        EventManager.GameCompleteEvent += () => completes++;
        Raise("ParkingBarProgressEvent", "0.5");
        Raise("ParkingBarProgressEvent", "0.5");
        Run("wait 5");
        // With progress at 0.5 the fill creeps up: between 0.1 and 0.2 after 5 s, and between 0.5
        // and 0.52 after 12 s.
        Assert.InRange(fill.fillAmount, 0.1f, 0.2f);
        Run("wait 7");
        Assert.InRange(fill.fillAmount, 0.5f, 0.52f);
        Raise("ParkingBarProgressEvent", "0");
        Run("wait 11");
        // At progress 0 the fill drains below 0.01 in 11 s without completing the level.
        Assert.True(fill.fillAmount < 0.01f);
        Assert.False(Active("GameCompleteDialoge"));
        Raise("ParkingBarProgressEvent", "0.95");
        Run("wait 3");
        Assert.InRange(fill.fillAmount, 0.01f, 0.1f);
        Run("wait 11");
        // At 0.95 the fill is still 0.01 to 0.1 after 3 s, and it completes the level within 11
        // more.
        Assert.True(Active("GameCompleteDialoge"));
        Run("click MapController MapController.zoom", "click MapController MapController.Cross", "wait 3");
        // Opening and closing the map and waiting does not raise a second completion, and the fill
        // ends at 0.
        Assert.Equal((1, 0f), (completes, fill.fillAmount));
    }

    [Fact]
    public void RestartReloadsTheOpenScene()
    {
        Play(1, "Jungle");
        Run("set DinoHealth Image.fillAmount 0.5", "click GameController GameController.Restart");
        // Restart reloads scene 4, the jungle scene, with the creature's health bar full again.
        Assert.Equal((4, 1f), (Engine.Scene, Get<UnityEngine.UI.Image>("DinoHealth").fillAmount));
    }
}
