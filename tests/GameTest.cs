/*
 * Base for the game tests: each instance sends Console output into its own StringWriter and then
 * builds a new Game, so every test starts from a fresh run and can read back what was printed. Run
 * hands command lines to that Game one after another. The static lookups go through Game.Find and
 * Engine.Objects. The navigation helpers nest, Play calling ToLevel calling ToLevels, so one call
 * walks from the menu into a level.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A fresh run of the start for each test, with what it prints.</summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();
    readonly Game game;

    protected GameTest()
    {
        // Redirecting first means anything the Game constructor prints lands in the buffer as
        // well.
        Console.SetOut(output);
        game = new Game();
    }

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) game.Run(line);
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        var text = output.ToString();
        // Clearing makes the next call return only newer text, so tests call this just to throw
        // earlier output away.
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>
    /// Escaping makes dots and other symbols in line match literally instead of as regex syntax.
    /// </summary>
    protected static int Count(string log, string line) => Regex.Matches(log, Regex.Escape(line)).Count;

    protected static GameObject Obj(string name) => Game.Find(name);
    protected static T Get<T>(string name) => Game.Find(name).GetComponent<T>();
    protected static bool Active(string name) => Game.Find(name).activeSelf;
    protected static string Text(string name) => Get<Text>(name).text;
    protected static bool Gone(string name) => Engine.Objects.All(o => o.name != name);

    protected void Consent() =>
        Run("set Toggle Toggle.isOn true", "click AdsManager AdsManager.SetGDPRActivation", "click AdsManager AdsManager.Ok");

    /// <summary>From the menu through mode selection to level selection.</summary>
    protected void ToLevels(string mode = "City") =>
        Run("click MainMenuScipt MainMenuScipt.PlayClicked PlayButton", "wait 1",
            "click ModeSelection ModeSelection." + mode, "click ModeSelection ModeSelection.Play", "wait 1.2");

    /// <summary>Into a level, its objective dialog open.</summary>
    protected void ToLevel(int level, string mode = "City")
    {
        ToLevels(mode);
        Run("click LevelSelectionScript LevelSelectionScript.LevelSelect " + level);
    }

    /// <summary>Into a level, playing.</summary>
    protected void Play(int level = 1, string mode = "City")
    {
        ToLevel(level, mode);
        Run("click Generic_UI_Controllers Generic_UI_Controllers.ObjectiveOk");
    }

    protected void Raise(string ev, string arg = "") => Run("click EventManager EventManager." + ev + " " + arg);
}
