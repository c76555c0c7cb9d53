using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the start program's scenes afresh, with no saved progress, and plays its commands.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Starts the game with only the given progress saved, as a player who bought it would.
    /// </summary>
    public static GameController Game(params (string key, int value)[] saved)
    {
        Layout.Register();
        GBNHZinit.privacyPolicyUrl = "";
        PlayerPrefs.DeleteAll();
        foreach ((string key, int value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        UnityEngine.Random.InitState(7);
        SceneManager.LoadScene(1);
        Host.Frame(0.02f);
        return GameController.Instance;
    }

    /// <summary>
    /// Opens the menu from the game, as the start program does, under the given company name.
    /// </summary>
    public static string Menu(string company = "Lanridor")
    {
        Game();
        Host.companyName = company;
        return Commands("click GameController btnMenu");
    }

    /// <summary>
    /// Runs the commands and returns what the start program printed.
    /// </summary>
    public static string Commands(params string[] lines)
    {
        TextWriter screen = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            foreach (string line in lines)
            {
                Play.Run(line);
            }
        }
        finally
        {
            Console.SetOut(screen);
        }
        return printed.ToString();
    }

    /// <summary>
    /// How many printed lines read exactly so.
    /// </summary>
    public static int Count(string printed, string line) => printed.Split('\n').Count(l => l.Trim() == line);
}
