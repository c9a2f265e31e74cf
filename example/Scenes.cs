using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the menu (scene 1) and the race scenes (Race1 is scene 4) from the
/// game's classes, as the scene files would: objects, components, names, tags and public fields.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Four non-race names come first, then Race1 to Race10, so RaceN sits at index N+3; for
    /// example, Race1 is 4.
    /// </summary>
    public static readonly string[] names = new[] { "Scene 0", "Menu", "Scene 2", "Scene 3" }
        .Concat(Enumerable.Range(1, 10).Select(level => "Race" + level)).ToArray();

    // Starts the game on scene index; later scenes load as the scripts ask for them.
    public static void Open(int index)
    {
        Engine.scenesInBuild = names;
        Engine.buildScene = Build;
        Engine.LoadScene(index);
    }

    static void Build(int index)
    {
        // Indices 0, 2 and 3 build nothing, and every index from 4 up builds the same track.
        if (index == 1) Menu();
        if (index >= 4) Race();
    }

    // Frames of a tenth of a second.
    public static void Play(float seconds)
    {
        // Rounds seconds to a whole number of 0.1 s steps: 1.2 gives 12 frames, 0.1 gives one and
        // 0.04 gives none.
        for (int frame = 0; frame < System.Math.Round(seconds * 10); frame++)
            Engine.Step(0.1f);
    }

    /// <summary>
    /// The physics engine's part: the car reaches the checkpoint and both get OnTriggerEnter.
    /// </summary>
    public static void Cross(GameObject car, GameObject checkpoint)
    {
        // The car is moved even when the checkpoint's collider is off, but then neither side is
        // told of the crossing. This is how a used finish line stops counting.
        car.transform.position = checkpoint.transform.position;
        if (!checkpoint.GetComponent<Collider>().enabled) return;
        // The car receives the checkpoint's collider and the checkpoint receives the car's.
        // GetComponent<Collider> also matches the BoxCollider each car and waypoint carries.
        car.SendMessage("OnTriggerEnter", checkpoint.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
        checkpoint.SendMessage("OnTriggerEnter", car.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // Parenting is set before activity. Find skips any child of an inactive parent, so a child
        // of a hidden window stays hidden even when it is active itself.
        if (parent != null) gameObject.transform.parent = parent.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text Label(string name, GameObject parent) { return Make(name, parent).AddComponent<Text>(); }

    /// <summary>
    /// Built in both the menu and the race scene, so GUIEvents and the sound settings can be found
    /// in either.
    /// </summary>
    static void Sound()
    {
        GameObject sound = Make("Sound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<PlaySound>().buttonClickSound = new AudioClip();
        sound.AddComponent<MyAudioSettings>();
        Make("GUIEvents").AddComponent<GUIEvents>();
    }

    static void Menu()
    {
        Sound();
        GameObject canvas = Make("Canvas");
        MenuGUIManager menu = canvas.AddComponent<MenuGUIManager>();
        // All four windows start hidden, and MenuGUIManager shows one of them on Start. The energy
        // bar is an active child of the canvas, so it shows whichever window is open.
        menu.homeWindow = Make("Home", canvas, false);
        menu.levelWindow = Make("Level List", canvas, false);
        menu.settingsWindow = Make("Settings", canvas, false);
        menu.quitDialog = Make("Quit Dialog", canvas, false);
        menu.energycroll = Make("Energy", canvas).AddComponent<Slider>();

        GUIlevelManager levels = menu.levelWindow.AddComponent<GUIlevelManager>();
        levels.levelIndx = 1;
        // Lock 1 to Lock 10 go into the array at indices 0 to 9, all inside the level list.
        levels.lockeImg = Enumerable.Range(1, 10).Select(level => Make("Lock " + level, menu.levelWindow)).ToArray();
        levels.Loading = Make("Loading", menu.levelWindow);
        // These two hang off the canvas, not the level list, so they can still show after the list
        // is hidden.
        levels.refilEnergyPanel = Make("Refill Energy", canvas, false).transform;
        levels.controlPanel = Make("Control Panel", canvas, false);
        levels.shop = Make("Shop", menu.levelWindow);

        CarMenu shop = levels.shop.AddComponent<CarMenu>();
        // Only the first car starts active. Prices line up with the cars by index, so the first
        // car is free and the second costs 1000.
        shop.Cars = new[] { "Blue Bird", "Black Mamba", "Raptor" }.Select((car, n) => Make(car, levels.shop, n == 0)).ToArray();
        shop.carPrice = new[] { 0, 1000, 2500 };
        shop.u = new Sprite();
        shop.unselect = new Sprite();
        shop.unlockText = Label("Price", levels.shop);
        shop.lessMoneyText = Label("Message", levels.shop);
        shop.CarName = Label("Car Name", levels.shop);
        shop.totalMoneytext = Label("Money", levels.shop);
        shop.nextButton = Make("Next", levels.shop);
        shop.previousButton = Make("Previous", levels.shop);
        shop.selectButton = Make("Select", levels.shop);
        shop.selectButton.AddComponent<Image>();
        shop.BuyButton = Make("Buy", levels.shop);
        shop.PriceImage = Make("Price Image", levels.shop);
        shop.Acc = Make("Acceleration", levels.shop).AddComponent<Slider>();
        shop.spped = Make("Speed", levels.shop).AddComponent<Slider>();
        shop.bracking = Make("Braking", levels.shop).AddComponent<Slider>();
        shop.handling = Make("Handling", levels.shop).AddComponent<Slider>();
    }

    // A car with its collider, race progress and the position label over it.
    static CarRaceControl1 Car(string name, GameObject parent, bool active)
    {
        // Every car gets a collider, so Cross can hand it to checkpoints. It also gets a child
        // TextMesh, where its race position such as "1st" is written.
        GameObject car = Make(name, parent, active);
        car.AddComponent<BoxCollider>();
        Make("Label", car).AddComponent<TextMesh>();
        CarRaceControl1 race = car.AddComponent<CarRaceControl1>();
        // Empty by default; the player car's array is given the mobile controls.
        race.mycollection = new GameObject[0];
        return race;
    }

    /// <summary>
    /// The track is four checkpoints 300 apart. "Waypoint 0" is the first after the start; the
    /// others find the next by their number tags, and the start/finish line, the last, leads back.
    /// </summary>
    static void Race()
    {
        Make("Env");
        Sound();
        Make("AppInitializer").AddComponent<AppInitializer>();
        GameObject admob = Make("Admob");
        admob.tag = "Admob";
        admob.AddComponent<GoogleMobileAdsDemoScript>();
        GameObject controls = Make("Mobile Buttons");
        controls.AddComponent<RCC_MobileButtons>();

        // A square with sides of 300, with Waypoint 0 at (0,0,300), 1 at (300,0,300), 2 at
        // (300,0,0) and 3 at the origin, where cars begin at their default zero position.
        Vector3[] corners = { new Vector3(0, 0, 300), new Vector3(300, 0, 300), new Vector3(300, 0, 0), new Vector3(0, 0, 0) };
        Checkpoint[] waypoints = corners.Select((corner, n) => {
            GameObject waypoint = Make("Waypoint " + n);
            // The tag is the waypoint's number as text, "0" to "3".
            waypoint.tag = n.ToString();
            waypoint.transform.position = corner;
            waypoint.AddComponent<BoxCollider>();
            return waypoint.AddComponent<Checkpoint>();
        }).ToArray();
        Checkpoint finish = waypoints[3];
        finish.isStartFinish = true;
        // The finish has no waypoint tagged "4" after it, so its next one is set by hand.
        finish.next = waypoints[0];

        GameObject playerCar = Make("Player Car");
        // CarNo defaults to 1, so a new player's car is "E36 P1".
        CarRaceControl1 player = Car("E36 P" + PlayerPrefs.GetInt("CarNo", 1), playerCar, true);
        player.mycollection = new[] { controls };
        CarGUI hud = player.gameObject.AddComponent<CarGUI>();
        GameObject hudCanvas = Make("HUD");
        hud.positionGUI = Label("Position", hudCanvas);
        hud.lapGUI = Label("Lap", hudCanvas);
        hud.messagesGUI = Label("Message", hudCanvas);

        CarRaceControl1 opponent = Car("Opponent", null, false);
        CarManager carManager = Make("CarManager").AddComponent<CarManager>();
        // The opponent is entry 2 of three cars and starts switched off. Its AI is disabled here,
        // and the race tests expect it enabled once play begins.
        carManager.CarsArray = new[] { Make("Opponent 0", null, false), Make("Opponent 1", null, false), opponent.gameObject };
        carManager.AIScript = opponent.gameObject.AddComponent<RCC_AICarController>();
        carManager.AIScript.enabled = false;
        Make("Race Positions").AddComponent<RacePositions>().cars = new[] { player, opponent };

        LevelControl level = Make("LevelControl").AddComponent<LevelControl>();
        level.gameStatus = GameStatus.Playing;
        level.playDialog = Make("Play Dialog");
        level.joystick = Make("Joystick");
        level.pauseDialog = Make("Pause Dialog", null, false);
        level.clearDialog = Make("Clear Dialog", null, false);
        level.failedDialog = Make("Failed Dialog", null, false);
        level.levelLoadingObj = Make("Level Loading", null, false);
        // Made inside the hidden loading object, so only Transform.Find reaches it, since that
        // ignores activity.
        Make("Loading Bar", level.levelLoadingObj).AddComponent<Slider>();
        level.Radar = Make("Radar");
        level.Map = Make("Map", null, false);

        // Placed on the finish waypoint, so the OnTriggerEnter that Cross sends to the checkpoint
        // also reaches it.
        GameENd end = finish.gameObject.AddComponent<GameENd>();
        end.Opponent = opponent.gameObject;
        end.playerCar = playerCar;
        end.win = Make("Win Dialog", null, false);
        end.lose = Make("Lose Dialog", null, false);
        // Both the win and the lose dialog hold a "Race Time" label. Find returns the one whose
        // dialog is shown.
        end.racetimetext = Label("Race Time", end.win);
        end.moneytext = Label("Money", end.win);
        end.raceTimefail = Label("Race Time", end.lose);
        end.mycollection = new[] { controls };
        end.unityAds = admob.AddComponent<AdManager>();
    }
}
