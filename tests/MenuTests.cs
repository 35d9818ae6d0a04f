using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartWritesDefaultsMirrorsThemAndShowsTheSplashOnce()
    {
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("traction"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("music")));
        Assert.True(Active("TAuto") && !Active("TManual") && Active("soundOn") && !Active("soundOff") && Active("musicOn") && !Active("musicOff"));
        Assert.True(Get<AudioSource>("backGroundMusicSource").isPlaying);
        Assert.True(Active("splash"));
        Run("wait 2.4");
        Assert.True(Active("splash"));
        Run("wait 0.1");
        Assert.False(Active("splash"));
        Run("click MainMenuScipt MainMenuScipt.PlayClicked PlayButton", "wait 1", "click ModeSelection ModeSelection.Back");
        Assert.Equal(0, Engine.Scene);
        Assert.False(Active("splash"));
    }
}
