using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one static world: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test at the menu from empty PlayerPrefs, as the example does, and drives the game
/// with the example's typed commands.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    // Into level n on the bike chosen so far, at the objective panel. A later level is unlocked
    // first, as saved progress and a new start would.
    protected static void Level(int n)
    {
        if (PlayerPrefs.GetInt("LevelPassed") < n - 1)
        {
            PlayerPrefs.SetInt("LevelPassed", n - 1);
            Host.Start();
        }
        Run("click MainMenu.Play", "click BikeSelection.Func_BikeSelect", "click LevelSelection.Func_LoadLevel " + n, "wait 0.2");
    }

    protected static void Ride(int n)
    {
        Level(n);
        Run("click GameStates.Func_ContinueGame");
    }

    // Holds the Wheelie button for that long.
    protected static void Wheelie(float seconds)
    {
        Run("click WheelieScript.Wheelie_OnPointerDown", "wait " + seconds, "click WheelieScript.Wheelie_OnPointerUp");
    }

    protected static bool Shown(string path)
    {
        return Exists(path) && Host.Find(path).activeInHierarchy;
    }

    protected static bool Exists(string path)
    {
        return Engine.Objects.Any(o => Host.Path(o) == path);
    }

    protected static string TextOf(string path)
    {
        return Host.Find(path).GetComponent<Text>().text;
    }

    protected static T Get<T>(string path) where T : Component
    {
        return Host.Find(path).GetComponent<T>();
    }

    protected static T Script<T>() where T : Component
    {
        return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }
}
