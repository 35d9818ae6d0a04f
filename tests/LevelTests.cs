using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void CityLevelStartPlacesTheCreatureAndFillsTheTargets()
    {
        ToLevel(2);
        Assert.Equal(new[] { "0 / 1", "0 / 2", "0 / 3", "0 / 1", "0 / 0" },
            new[] { Text("human"), Text("vehicle"), Text("pole"), Text("tree"), Text("building") });
        Assert.True(Get<Animator>("ObjectiveDialoge").GetBool("zoomin"));
        Assert.Equal(0, Time.timeScale);
        Run("click Generic_UI_Controllers Generic_UI_Controllers.ObjectiveOk", "wait 0.5");
        Assert.Equal("0 / 7", Text("targetText"));
        var spawns = new HashSet<float>();
        for (int i = 0; i < 40; i++)
        {
            spawns.Add(Obj("Player").transform.position.x);
            Run("click GameController GameController.Restart");
        }
        Assert.Equal(new HashSet<float> { 0, 10, 20 }, spawns);
    }

    [Fact]
    public void RammingAnAttackingGuardKillsItCountsAHumanAndCompletesTheLevel()
    {
        Play();
        Run("set LevelManager LevelManager.levelTasks 3", "enter Guard Player", "set Player shared.IsAttacking true", "hit Guard Player");
        Assert.True(Get<Animator>("Guard").GetBool("Death"));
        Assert.True(Get<AudioSource>("Guard").isPlaying);
        Assert.Equal("Untagged", Obj("Guard").tag);
        Assert.Equal(("1 / 1", "4 / 4"), (Text("human"), Text("targetText")));
        Run("wait 0.1");
        Assert.True(Get<NavMeshAgent>("Guard").isStopped);
        Assert.False(Get<EnemyAi>("Guard").enabled);
        Printed();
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
        Play(3);
        Run("set Player shared.IsAttacking true", "hit Guard Player");
        Assert.Equal("1 / 1", Text("human"));
        Raise("GameCompleteEvent");
        Run("click Generic_UI_Controllers Generic_UI_Controllers.NextLevel", "click Generic_UI_Controllers Generic_UI_Controllers.ObjectiveOk",
            "set Player shared.IsAttacking true", "hit Guard Player");
        Assert.Equal("1 / 2", Text("human"));
    }

    [Fact]
    public void BackKeyDoesNothingAfterTheLevelEndedAndPausesAgainInTheNext()
    {
        Play();
        Raise("GameFailEvent");
        Run("key escape");
        Assert.False(Active("PauseDialoge"));
        Run("click Generic_UI_Controllers Generic_UI_Controllers.GameRestart", "click Generic_UI_Controllers Generic_UI_Controllers.ObjectiveOk", "key escape");
        Assert.True(Active("PauseDialoge"));
    }

    [Fact]
    public void MapZoomSwapsTheViewsAndTheMinimapMarksItsTarget()
    {
        Play();
        Run("click MapController MapController.zoom");
        Assert.True(Active("mapCamera") && Active("crossBtn") && !Active("minimapCanvas") && !Active("MainCamera") && !Active("mainCanvas"));
        Assert.Equal(0, Time.timeScale);
        Run("click MapController MapController.Cross");
        Assert.True(!Active("mapCamera") && !Active("crossBtn") && Active("minimapCanvas") && Active("MainCamera") && Active("mainCanvas"));
        Assert.Equal(1, Time.timeScale);
        Raise("MiniMapTargetEvent", "Vehicle");
        Assert.True(Active("marker"));
    }
}
