/*
 * Plays one whole session as a player would: the menu's home screen, the car shop, choosing level
 * 1, a two-lap race, and back to the menu for a second purchase, printing what each step leaves on
 * screen. Scenes builds each scene and runs the frames, while buttons and scripts are called
 * directly. Find sees only active objects, so a null result reads as a hidden or removed window.
 * Money, CarNo and the menu window to open pass from one scene to the next only through
 * PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays one session through the scripts' own public methods, as the engine and a player would,
/// and prints what the player sees at each step.
/// </summary>
public static class Program
{
    static GameObject Find(string name) { return GameObject.Find(name); }
    /// <summary>
    /// Throws when the label is hidden, because Find then gives null.
    /// </summary>
    static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    public static void Main()
    {
        Scenes.Open(1);
        Scenes.Play(0.1f);
        GUIEvents buttons = Find("GUIEvents").GetComponent<GUIEvents>();
        // Home shows because "Level" was not saved as the window the menu opens on.
        Console.WriteLine("Menu opens on the home screen: " + (Find("Home") != null));

        buttons.MenuStartButton_Click();
        Scenes.Play(0.1f);
        Console.WriteLine("Start shows the level list: " + (Find("Level List") != null) + ", energy " + MenuGUIManager.instance.energycroll.value);

        // Shop sits inside Level List, so it can only be found once the list is shown.
        CarMenu shop = Find("Shop").GetComponent<CarMenu>();
        shop.OnClickNext();
        Scenes.Play(0.1f);
        Console.WriteLine("Shop shows car 2: " + Text("Car Name") + ", \"" + Text("Price") + "\"");
        // Car 2 costs 1000 and a new player has no money saved, so the purchase fails with a
        // message.
        shop.OnClickBuy();
        Console.WriteLine("Buy with $" + PlayerPrefs.GetFloat("money") + ": \"" + Text("Message") + "\"");
        shop.OnClickPrevious();
        shop.OnClickSelect();
        Scenes.Play(0.1f);
        Console.WriteLine("Previous and Select: " + Text("Car Name") + ", CarNo " + PlayerPrefs.GetInt("CarNo"));

        GUIlevelManager.instance.OnClickLevel1(1);
        Console.WriteLine("Level 1 asks for a control scheme: " + (Find("Control Panel") != null));
        // Scheme 1 spends 20 of the 100 energy and asks for Race1, which is scene 4.
        GUIlevelManager.instance.ChangeController(1);
        Console.WriteLine("Scheme 1: energy " + MenuGUIManager.instance.energycroll.value + ", loading " + Scenes.names[Engine.sceneAsked]);
        Scenes.Play(0.1f);

        Console.WriteLine("Race scene " + Application.loadedLevel + " is built");
        GameObject player = Find("E36 P1");
        Scenes.Play(1);
        // The opponent is built switched off, so it is looked up only after a second of play.
        GameObject opponent = Find("Opponent");
        Console.WriteLine("HUD: " + Text("Lap") + ", " + Text("Position"));

        Scenes.Cross(player, Find("Waypoint 0"));
        // A yaw of -90 faces -x, but from Waypoint 0 at (0,0,300) the next checkpoint lies toward
        // +x. The warning needs about a second, hence 1.2 s.
        player.transform.rotation = Quaternion.Euler(0, -90, 0);
        Scenes.Play(1.2f);
        Console.WriteLine("Driving the wrong way: \"" + Text("Message") + "\"");
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Scenes.Play(0.1f);
        Console.WriteLine("Turned back: \"" + Text("Message") + "\"");

        Engine.PressKey(KeyCode.Escape);
        Scenes.Play(0.1f);
        Console.WriteLine("Escape: paused " + (Find("Pause Dialog") != null) + ", time scale " + Time.timeScale);
        Engine.PressKey(KeyCode.Escape);
        Scenes.Play(0.1f);
        Console.WriteLine("Escape again: paused " + (Find("Pause Dialog") != null) + ", time scale " + Time.timeScale);

        // The player leads by one checkpoint over two laps; the opponent follows.
        string[] lap = { "Waypoint 1", "Waypoint 2", "Waypoint 3", "Waypoint 0" };
        // The player has already crossed Waypoint 0. Over the seven legs it crosses 1,2,3,0,1,2,3
        // and ends two laps on the finish, Waypoint 3, while the opponent's 0,1,2,3,0,1,2 leaves
        // it one checkpoint short.
        for (int leg = 0; leg < 7; leg++)
        {
            Scenes.Play(5);
            Scenes.Cross(opponent, Find("Waypoint " + leg % 4));
            Scenes.Cross(player, Find(lap[leg % 4]));
            Scenes.Play(0.2f);
            Console.WriteLine("  " + lap[leg % 4] + ": " + Text("Lap") + ", " + Text("Position")
                + ", opponent " + opponent.GetComponentInChildren<TextMesh>().text);
        }
        Console.WriteLine("Over the finish line: win " + (Find("Win Dialog") != null) + ", " + Text("Race Time")
            + ", " + Text("Money") + ", money $" + PlayerPrefs.GetFloat("money").ToString("f0"));

        Find("GUIEvents").GetComponent<GUIEvents>().GotoMenu(true);
        Scenes.Play(0.3f);
        // Winning level 1 saves it as finished, which lifts Lock 2. The energy bar refills only
        // while the menu runs.
        Console.WriteLine("Back to the menu: level list " + (Find("Level List") != null) + ", level 2 unlocked "
            + (Find("Lock 2") == null) + ", energy " + MenuGUIManager.instance.energycroll.value.ToString("f1"));

        // The menu scene was built anew, so the earlier shop reference is stale; the race winnings
        // now cover the 1000.
        shop = Find("Shop").GetComponent<CarMenu>();
        shop.OnClickNext();
        shop.OnClickBuy();
        shop.OnClickSelect();
        Scenes.Play(0.1f);
        Console.WriteLine("Bought and selected " + Text("Car Name") + ": " + Text("Money") + " left, CarNo " + PlayerPrefs.GetInt("CarNo"));
    }
}
