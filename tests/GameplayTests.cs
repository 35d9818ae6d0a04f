/*
 * Exercises the in-level scripts through command lines handed to the running Game: clicks that
 * call a script method, set lines that write a field, enter, exit and hit lines between two
 * objects, waits that advance time, and touch lines. Each fact starts in a level through Play and
 * then checks component state, UI texts and the printed sound lines, so the numbers below are the
 * behaviour the scripts must keep.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void GuardChasesAndShootsTheCreatureUntilTheLevelFails()
    {
        Play();
        var health = Get<Image>("DinoHealth");
        // A collider of the default radius 1 is placed midway between the guard and the player, on
        // the straight line joining them; the health checks below still expect every shot to land.
        var wall = new GameObject("Wall");
        wall.AddComponent<Collider>();
        wall.transform.position = (Obj("Guard").transform.position + Obj("Player").transform.position) * 0.5f;
        Run("enter Guard Player");
        // From a full bar, the shot on entering is expected to take 0.03, giving 0.97; half a
        // second later a second shot gives 0.94.
        Assert.Equal(0.97f, health.fillAmount, 3);
        Assert.True(Get<Animator>("Guard").GetBool("Attack"));
        Assert.Contains("sound firesound", Printed());
        Run("wait 0.5");
        Assert.Equal(0.94f, health.fillAmount, 3);
        // The guard's z has dropped below 19.9 by now, so it has moved while chasing.
        Assert.True(Obj("Guard").transform.position.z < 19.9f);
        Run("exit Guard Player", "wait 1");
        // After the player leaves the trigger, a further second of waiting costs no health.
        Assert.Equal(0.94f, health.fillAmount, 3);
        Run("set DinoHealth Image.fillAmount 0.05", "enter Guard Player");
        // With the bar at 0.05 the fail dialog is not shown at once, only after the next half
        // second.
        Assert.False(Active("GameFailDialoge"));
        Run("wait 0.5");
        Assert.True(Active("GameFailDialoge"));
        Run("click Generic_UI_Controllers Generic_UI_Controllers.SoundBtn");
        // SoundBtn is expected to silence the guard too, by disabling its AudioSource.
        Assert.False(Get<AudioSource>("Guard").enabled);
    }

    [Fact]
    public void RammingAnAttackingGuardKillsItCountsAHumanAndCompletesTheLevel()
    {
        Play();
        // A hit while the player is not attacking leaves the guard alive and still tagged Human.
        Run("set LevelManager LevelManager.levelTasks 3", "enter Guard Player", "hit Guard Player");
        Assert.Equal("Human", Obj("Guard").tag);
        Run("set Player shared.IsAttacking true", "hit Guard Player");
        Assert.True(Get<Animator>("Guard").GetBool("Death"));
        Assert.True(Get<AudioSource>("Guard").isPlaying);
        Assert.Equal("Untagged", Obj("Guard").tag);
        // With levelTasks set to 3, the kill is expected to bring the target text to 4 / 4 and the
        // human count to 1 / 1.
        Assert.Equal(("1 / 1", "4 / 4"), (Text("human"), Text("targetText")));
        Run("wait 0.1");
        Assert.True(Get<NavMeshAgent>("Guard").isStopped);
        Assert.False(Get<EnemyAi>("Guard").enabled);
        Printed();
        // Between 0.1 s and 1.5 s after the kill nothing prints firing, the guard is removed by
        // 1.5 s, and the complete dialog shows only once 2.0 s have passed.
        Run("wait 1.4");
        Assert.DoesNotContain("firing", Printed());
        Assert.True(Gone("Guard"));
        Assert.False(Active("GameCompleteDialoge"));
        Run("wait 0.5");
        Assert.True(Active("GameCompleteDialoge"));
    }

    [Fact]
    public void GuardKillsCountUpToTheQuotaAndStartAgainEachLevel()
    {
        const string UI = "click Generic_UI_Controllers Generic_UI_Controllers.";
        Play(3);
        Run("set Player shared.IsAttacking true", "hit Guard Player");
        Assert.Equal("1 / 1", Text("human"));
        Raise("GameCompleteEvent");
        Run(UI + "NextLevel", UI + "ObjectiveOk", "set Player shared.IsAttacking true", "hit Guard Player");
        Assert.Equal("1 / 2", Text("human"));
        Run(UI + "GameRestart", UI + "ObjectiveOk", "set Player shared.IsAttacking true");
        // The static counter is written directly before the hit in the restarted level; the
        // expected result is levelTasks 0 and the text reading 0 / 2.
        AICharacterControl._humanCount = 2;
        Run("hit Guard Player");
        Assert.Equal((0, "0 / 2"), (LevelManager.levelTasks, Text("human")));
    }

    [Fact]
    public void GuardHealthDropsByTenAndTheGuardIsGoneTwoSecondsAfterZero()
    {
        Play();
        // One Damaged call leaves the slider at 20; two more bring the death animation, and the
        // object is removed at 2.0 s, not at 1.9.
        Run("click Guard EnemyHealth.Damaged");
        Assert.Equal(20, Get<Slider>("healthSlider").value);
        Run("click Guard EnemyHealth.Damaged", "click Guard EnemyHealth.Damaged");
        Assert.True(Get<Animator>("Guard").GetBool("Death"));
        Run("wait 1.9");
        Assert.False(Gone("Guard"));
        Run("wait 0.1");
        Assert.True(Gone("Guard"));
    }

    [Fact]
    public void ScoreAddsUpAndEffectsPlayUnlessSoundIsOff()
    {
        Play();
        Run("click UIManager UIManager.SetScoreText 50", "click UIManager UIManager.SetScoreText 25");
        // 50 and then 25 give a total of 75 on screen and in the Score pref, while RewardText
        // shows only the last gain.
        Assert.Equal(("+ 25", "75", 75), (Text("RewardText"), Text("ScoreText"), PlayerPrefs.GetInt("Score")));
        Assert.True(Get<Animation>("RewardText").isPlaying);
        var effects = new[] { "click SoundManager SoundManager.HitSound", "click SoundManager SoundManager.TreeHitSound",
            "click SoundManager SoundManager.DestroyBuildingSound", "click SoundManager SoundManager.RoarDino 1" };
        Printed();
        Run(effects);
        // The four effects print in call order; RoarDino with argument 1 is expected to print
        // roar2.
        Assert.Equal("sound hitSound\nsound treeHitSound\nsound destroyBuildingSound\nsound roar2\n", Printed());
        Run("click Generic_UI_Controllers Generic_UI_Controllers.SoundBtn");
        Printed();
        Run(effects);
        // Once SoundBtn has run, none of the four effects prints anything.
        Assert.Equal("", Printed());
    }

    [Fact]
    public void TrafficCarTurnsItsWheelsStopsAndHonksForTheCreatureAndCrashesOnce()
    {
        Play();
        var wheel = Obj("wheel0").transform.rotation;
        Run("wait 0.1");
        // Within 0.1 s the wheel's rotation must have changed, so the wheels turn while the car
        // drives.
        Assert.NotEqual(wheel, Obj("wheel0").transform.rotation);
        Run("enter Car Player");
        // While the player is in the car's trigger its speed is 0 and the horn plays; speed
        // returns to 3.5 on exit.
        Assert.Equal(0, Get<SWS.navMove>("Car").speed);
        Assert.True(Get<AudioSource>("horn").isPlaying);
        Run("exit Car Player");
        Assert.Equal(3.5f, Get<SWS.navMove>("Car").speed);
        Run("enter Car Street");
        Assert.True(Get<AudioSource>("CrashSound").isPlaying);
        Get<AudioSource>("CrashSound").Stop();
        // After the first street crash the sound is stopped by hand; a second crash must not start
        // it again.
        Run("enter Car Street");
        Assert.False(Get<AudioSource>("CrashSound").isPlaying);
        Run("click Generic_UI_Controllers Generic_UI_Controllers.SoundBtn");
        Assert.False(Get<AudioSource>("horn").enabled || Get<AudioSource>("CrashSound").enabled);
    }

    [Fact]
    public void MapZoomSwapsTheViewsAndTheMinimapMarksItsTarget()
    {
        Play();
        Run("click MapController MapController.zoom");
        Assert.True(Active("mapCamera") && Active("crossBtn") && !Active("minimapCanvas") && !Active("MainCamera") && !Active("mainCanvas"));
        // The map view pauses the game with a time scale of 0, and Cross restores 1.
        Assert.Equal(0, Time.timeScale);
        Run("click MapController MapController.Cross");
        Assert.True(!Active("mapCamera") && !Active("crossBtn") && Active("minimapCanvas") && Active("MainCamera") && Active("mainCanvas"));
        Assert.Equal(1, Time.timeScale);
        Raise("MiniMapTargetEvent", "Vehicle");
        Assert.True(Active("marker"));
    }

    [Fact]
    public void PinchZoomsTheMapCameraWithinItsLimits()
    {
        Play();
        // The first pinch is expected to bring the perspective field of view to 64 and the much
        // wider second spread to 60; in orthographic mode the size goes to 9 and then down to 0.1.
        Run("click MapController MapController.zoom", "touch 4 0 4 0 6 0 -4 0");
        var camera = Get<Camera>("mapCamera");
        Assert.Equal(64f, camera.fieldOfView, 3);
        Run("touch 0 0 -40 0 100 0 40 0");
        Assert.Equal(60f, camera.fieldOfView, 3);
        Run("set mapCamera Camera.orthographic true", "touch 4 0 4 0 6 0 -4 0");
        Assert.Equal(9f, camera.orthographicSize, 3);
        Run("touch 0 0 -40 0 100 0 40 0");
        Assert.Equal(0.1f, camera.orthographicSize, 3);
    }

    [Fact]
    public void NodeInfoFlagsAVehicleForFiveSeconds()
    {
        Play();
        Run("click NodeInfo NodeInfo.VehicleAdded true");
        Assert.True(Get<NodeInfo>("NodeInfo").IsVehicleAdded());
        // The flag holds at 4.9 s and is cleared by 5.0 s.
        Run("wait 4.9");
        Assert.True(Get<NodeInfo>("NodeInfo").IsVehicleAdded());
        Run("wait 0.1");
        Assert.False(Get<NodeInfo>("NodeInfo").IsVehicleAdded());
    }
}
