/*
 * Base for the game tests: the constructor clears PlayerPrefs and starts the host, and the helpers
 * send typed commands, capture console output, and find objects, components, text and playing
 * sounds by name. The navigation helpers assert the scene they reach, so a failed step fails right
 * there.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game from a clean engine at the main menu, with cleared prefs, by the host's typed commands.
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    /// <summary>
    /// Host.Do's result is dropped here; tests that check it call Host.Do directly.
    /// </summary>
    protected static string Do(params string[] commands) => Printed(() => Array.ForEach(commands, c => Host.Do(c)));

    // Runs the action and returns what the game printed meanwhile.
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    /// <summary>
    /// An object that is not found makes this throw rather than return null.
    /// </summary>
    protected static T Part<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Text(string name) => Part<Text>(name).text;

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static AudioSource Playing(string clip) =>
        Array.Find(GameObject.Find("Services").GetComponents<AudioSource>(), a => a.isPlaying && a.clip.name == clip);

    protected static void ToLevel1()
    {
        Do("click PlayButton", "click NormalButton", "click 1_Level_Button", "wait 2.1");
        Assert.Equal("Level1", Engine.SceneName);
    }

    protected static void ToScene01()
    {
        Do("click PlayButton", "click NormalButton", "click LoadingButton", "wait 3");
        Assert.Equal("scene01", Engine.SceneName);
    }

    protected static void ToSurvival()
    {
        Do("click PlayButton", "click SurvivalButton");
        Assert.Equal("Survival", Engine.SceneName);
    }
}
