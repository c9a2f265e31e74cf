using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game, on the scenes the example builds.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        MyAudioSettings.soundEffects = 1;
        MyAudioSettings.background = 1;
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    protected static GUIEvents Buttons { get { return Find("GUIEvents").GetComponent<GUIEvents>(); } }

    protected static void Menu(string window = "Level")
    {
        PlayerPrefs.SetString("MenuWindow", window);
        Scenes.Open(1);
        Scenes.Play(0.1f);
    }

    // Crosses Waypoint first to last, a second apart.
    protected static void Drive(GameObject car, int first, int last)
    {
        for (int n = first; n <= last; n++)
        {
            Scenes.Play(1);
            Scenes.Cross(car, Find("Waypoint " + n % 4));
        }
    }
}
