using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in the host as a player would, with the log captured.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly Host host;

    protected GameTest()
    {
        Console.SetOut(log);
        host = new Host();
    }

    protected string Log => log.ToString();

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Run(command);
        }
        Assert.DoesNotContain("error:", Log);
    }

    // The menu saves its own clock when it closes, so the clock is set from the level list.
    protected void StartClock(int seconds) => Run("load Levels", "pref ReplayTimer " + seconds);

    // A level once its countdown is over.
    protected void Play(string level, int chances = 3) => Run("pref Chances " + chances, "load " + level, "wait 3");

    protected static GameObject Obj(string name) => Engine.Objects.First(g => g.name == name || g.name == name + "(Clone)");

    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;

    protected static bool Interactable(string name) => Obj(name).GetComponent<Button>().interactable;

    protected static string Sprite(string name) => Obj(name).GetComponent<Image>().sprite?.name;

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
