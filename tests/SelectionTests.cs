/*
 * Walks from the main menu through mode selection to level selection and into a level, checking
 * the stored mode, the loading bar, the level locks, the back navigation and the stored level
 * number. Tests build on GameTest helpers such as Run, Active, Consent and ToLevels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : GameTest
{
    /// <summary>
    /// Prefix for clicking a method on the level selection object, with the method and argument
    /// appended.
    /// </summary>
    const string Select = "click LevelSelectionScript LevelSelectionScript.";

    [Fact]
    public void ModeSelectionStoresTheModeAndLoadsLevelSelectionOrGoesBack()
    {
        Run("click MainMenuScipt MainMenuScipt.PlayClicked PlayButton", "wait 1");
        // Opening mode selection stores mode 1, and Jungle changes it to 2.
        Assert.Equal(1, PlayerPrefs.GetInt("Modes"));
        Run("click ModeSelection ModeSelection.Jungle");
        Assert.Equal(2, PlayerPrefs.GetInt("Modes"));
        // With a state length of 4, the loading bar is filling after 0.5 seconds and scene 2 loads
        // once the full 4 seconds have passed.
        Run("set ModeSelection Animator.stateLength 4", "click ModeSelection ModeSelection.City", "click ModeSelection ModeSelection.Play", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("Modes"));
        Assert.True(Active("loading") && Get<Image>("loadingbar").fillAmount > 0);
        Run("wait 3.5");
        Assert.Equal(2, Engine.Scene);
        // Escape in level selection returns to mode selection, whose Back leads to scene 0.
        Run("key escape", "click ModeSelection ModeSelection.Back");
        Assert.Equal(0, Engine.Scene);
        // Escape inside mode selection also returns to scene 0.
        Run("click MainMenuScipt MainMenuScipt.PlayClicked PlayButton", "wait 1", "key escape");
        Assert.Equal(0, Engine.Scene);
    }

    [Fact]
    public void LevelSelectionLocksTheLevelsAboveTheUnlockedOneAndShowsAnAd()
    {
        Consent();
        ToLevels();
        Assert.Equal(1, PlayerPrefs.GetInt("mode1unlocklevelno"));
        Assert.False(Active("Lock1"));
        // With level 1 unlocked, Lock2 to Lock10 are all shown.
        for (int i = 2; i <= 10; i++) Assert.True(Active("Lock" + i));
        Assert.Contains("AdMob: interstitial shown", Printed());
        // Raising the unlocked level to 3 and reopening the screen hides Lock3 but still shows
        // Lock4.
        PlayerPrefs.SetInt("mode1unlocklevelno", 3);
        Run("key escape", "click ModeSelection ModeSelection.Play", "wait 1.2");
        Assert.True(!Active("Lock3") && Active("Lock4"));
    }

    [Fact]
    public void LevelSelectButtonsScaleCloseGoBackAndLoadTheLevel()
    {
        ToLevels();
        Run(Select + "Start BackButton");
        Assert.Equal(0.8f, Obj("BackButton").transform.localScale.x);
        Run(Select + "ButtonReleased BackButton");
        Assert.Equal(1f, Obj("BackButton").transform.localScale.x);
        // The dialog is activated by hand so that the Ok button can be seen closing it.
        Obj("lockDialog").SetActive(true);
        Run(Select + "LockDialogeOkBtn BackButton");
        Assert.False(Active("lockDialog"));
        Run(Select + "BackClicked BackButton");
        Assert.Equal(1, Engine.Scene);
        Run("click ModeSelection ModeSelection.Play", "wait 1.2", Select + "LevelSelect 2");
        // Selecting level 2 loads scene 3 and stores 2 as the level number for mode 1.
        Assert.Equal((3, 2), (Engine.Scene, PlayerPrefs.GetInt("mode1levelno")));
    }
}
