/*
 * Opens a race scene directly, by default index 4 (Race1), and runs the race scripts through
 * checkpoint crossings, buttons and key presses. Race finds the player's car by its CarNo name.
 * Start then plays 0.2 s before finding the opponent, which the scene builds switched off. Drive
 * and Cross move cars over the checkpoints. The asserts read the HUD, the position labels, the
 * dialogs shown and PlayerPrefs, on a fresh engine for each test.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    GameObject player, opponent;

    /// <summary>
    /// carNo must match the CarNo saved before the scene loads (1 when none is saved), or player is
    /// null.
    /// </summary>
    void Race(int carNo = 1, int scene = 4)
    {
        Scenes.Open(scene);
        player = Find("E36 P" + carNo);
    }

    void Start()
    {
        Scenes.Play(0.2f);
        opponent = Find("Opponent");
    }

    [Fact]
    public void AdsSdkStartsWithTheRace()
    {
        // Cleared because the static field would otherwise keep the value from an earlier test.
        MobileAds.initializedAppId = null;
        Race();
        Start();
        Assert.Equal("YOUR_ADMOB_APP_ID", MobileAds.initializedAppId);
    }

    [Fact]
    public void OpponentCarTwoRacesWithItsAIAndTheManagerOutlivesTheScene()
    {
        Race();
        Start();
        Assert.NotNull(opponent);
        Assert.True(opponent.GetComponent<RCC_AICarController>().enabled);
        GameObject carManager = Find("CarManager");
        Buttons.Restart();
        Scenes.Play(0.2f);
        Assert.Equal(4, Application.loadedLevel);
        // The implicit bool is false for a destroyed object: the manager survives the reload,
        // while the old player car went with the scene.
        Assert.True(carManager);
        Assert.False(player);
    }

    [Fact]
    public void CheckpointsCountInOrderAndTheRaceEndsAfterTwoLaps()
    {
        Race();
        Start();
        CarRaceControl1 car = player.GetComponent<CarRaceControl1>();
        // Waypoint 1 before 0 is out of order, and a collider tagged Bullet is no checkpoint, so
        // neither counts.
        Scenes.Cross(player, Find("Waypoint 1"));
        GameObject bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        player.SendMessage("OnTriggerEnter", bullet.AddComponent<BoxCollider>(), SendMessageOptions.DontRequireReceiver);
        Assert.Equal(0, car.waypointsPassed);

        Drive(player, 0, 3);
        Assert.Equal(4, car.waypointsPassed);
        Assert.Equal(1, car.lapsCompleted);
        Scenes.Play(0.1f);
        Assert.Equal(4700, car.distanceTraveled);
        Assert.NotNull(Find("Mobile Buttons"));

        // Drive 4 to 7 crosses waypoints 0 to 3 again, finishing the second lap, and the mobile
        // controls are then removed.
        Drive(player, 4, 7);
        Assert.True(car.raceOver);
        Assert.Equal(RaceState.FINISHED, car.state);
        Assert.True(RCC_MobileButtons.gameEnd);
        Assert.Null(Find("Mobile Buttons"));
    }

    [Fact]
    public void PositionsFollowTheLeaderAndAFinishedCarStaysAhead()
    {
        Race();
        Start();
        // The opponent crosses first, so it leads; two crossings later the player is ahead.
        Scenes.Cross(opponent, Find("Waypoint 0"));
        Scenes.Play(0.2f);
        Assert.Equal("2/2 pos", Text("Position"));
        Assert.Equal("2nd", player.GetComponentInChildren<TextMesh>().text);
        Assert.Equal("1st", opponent.GetComponentInChildren<TextMesh>().text);

        Drive(player, 0, 1);
        Scenes.Play(0.2f);
        Assert.Equal("1/2 pos", Text("Position"));
        Assert.Equal("2nd", opponent.GetComponentInChildren<TextMesh>().text);

        // The winner rolls on past the line, further from its next checkpoint than the other car.
        Drive(opponent, 1, 7);
        opponent.transform.position = new Vector3(0, 0, -1700);
        Drive(player, 2, 6);
        Scenes.Play(0.2f);
        Assert.True(player.GetComponent<CarRaceControl1>().distanceTraveled > opponent.GetComponent<CarRaceControl1>().distanceTraveled);
        Assert.Equal("2/2 pos", Text("Position"));
    }

    // Multiplayer mode reads the same race progress and counts the players saved as "totalPlayer".
    [Theory]
    [InlineData(false, "1/2 pos")]
    [InlineData(true, "1/3 pos")]
    public void HudShowsLapPositionAndWrongWayAfterASecond(bool multiplayer, string position)
    {
        // The three saved players count only in multiplayer mode, as the expected "1/3 pos" shows.
        PlayerPrefs.SetInt("totalPlayer", 3);
        Race();
        player.GetComponent<CarGUI>().multiplayer = multiplayer;
        Start();
        Assert.Equal("1/2 Lap", Text("Lap"));
        Assert.Equal(position, Text("Position"));
        Scenes.Cross(player, Find("Waypoint 0"));
        player.transform.rotation = Quaternion.Euler(0, -90, 0);
        // No warning at 0.9 s of facing away, but one by 1.2 s; facing the right way clears it
        // within a frame.
        Scenes.Play(0.9f);
        Assert.Equal("", Text("Message"));
        Scenes.Play(0.3f);
        Assert.Equal("Wrong Way!", Text("Message"));
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Scenes.Play(0.1f);
        Assert.Equal("", Text("Message"));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(0)]
    public void WinnerIsPaidAndUnlocksTheNextLevel(int chosenCar)
    {
        // With 0 no CarNo is saved, so the default car 1 is used.
        if (chosenCar > 0) PlayerPrefs.SetInt("CarNo", chosenCar);
        // Set to check that winning turns it off.
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
        Race(chosenCar > 0 ? chosenCar : 1);
        Start();
        Drive(player, 0, 7);
        Assert.NotNull(Find("Win Dialog"));
        // Eight crossings, each after a second of play, give 00:08.
        Assert.Equal("Race Time: 00:08", Text("Race Time"));
        Assert.Equal("Got Money: $6098", Text("Money"));
        Assert.Equal(6098, PlayerPrefs.GetFloat("money"), 0);
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel1"));
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        // The finish collider is off after the win, so later crossings trigger nothing.
        Assert.False(Find("Waypoint 3").GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().interstitialsShown);
    }

    [Fact]
    public void WinningAnEarlierLevelOfTheSecondGroupKeepsLaterOnesUnlocked()
    {
        PlayerPrefs.SetInt("currentLevel2", 5);
        // This level saves progress under currentLevel2, and winning it must not lower the saved
        // 5.
        Race(scene: 15);
        Start();
        Drive(player, 0, 7);
        Assert.NotNull(Find("Win Dialog"));
        Assert.Equal(5, PlayerPrefs.GetInt("currentLevel2"));
    }

    [Fact]
    public void PlayerBeatenToTheLineGetsTheLoseDialogAndNoMoney()
    {
        Race();
        Start();
        // The opponent finishes all eight crossings before the player starts.
        Drive(opponent, 0, 7);
        Drive(player, 0, 7);
        Assert.NotNull(Find("Lose Dialog"));
        Assert.Null(Find("Win Dialog"));
        // The shown lose dialog's own Race Time label is the one read.
        Assert.Equal("Race Time: 00:08", Text("Race Time"));
        Assert.Equal(0, PlayerPrefs.GetFloat("money"));
    }

    [Fact]
    public void LevelFlowPausesShowsTheMapClearsAndGoesToTheMenu()
    {
        Race();
        Start();
        Buttons.Pause();
        Assert.NotNull(Find("Pause Dialog"));
        Assert.Equal(0, Time.timeScale);
        // Pausing also pauses the game's audio, and resuming plays it again.
        Assert.False(PlaySound.audioEffect.isPlaying);
        Buttons.Resume();
        Assert.Null(Find("Pause Dialog"));
        Assert.NotNull(Find("Play Dialog"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(PlaySound.audioEffect.isPlaying);
        // Escape toggles the pause the same way the buttons do.
        Engine.PressKey(KeyCode.Escape);
        Scenes.Play(0.1f);
        Assert.NotNull(Find("Pause Dialog"));
        Assert.Equal(0, Time.timeScale);
        Engine.PressKey(KeyCode.Escape);
        Scenes.Play(0.1f);
        Assert.Null(Find("Pause Dialog"));
        Assert.Equal(1, Time.timeScale);

        Buttons.ShowMap(true);
        Assert.NotNull(Find("Map"));
        Assert.Null(Find("Play Dialog"));
        Buttons.ShowMap(false);
        Assert.Null(Find("Map"));
        Assert.NotNull(Find("Play Dialog"));

        LevelControl.instance.GameStatusChange(GameStatus.Clear);
        // Clear saves currentLevel and shows its dialog only after more than 3 s, stopping time.
        Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
        Scenes.Play(3);
        Assert.Null(Find("Clear Dialog"));
        Scenes.Play(0.2f);
        Assert.NotNull(Find("Clear Dialog"));
        Assert.Equal(0, Time.timeScale);

        // Taken before leaving, because the race scene's objects are gone as soon as GotoMenu
        // runs, as Env shows.
        Transform loadingBar = LevelControl.instance.levelLoadingObj.transform.Find("Loading Bar");
        Buttons.GotoMenu(true);
        Assert.Equal("Level", PlayerPrefs.GetString("MenuWindow"));
        Assert.Null(Find("Env"));
        Scenes.Play(0.2f);
        // The loading bar shows 0.9 as the menu loads.
        Assert.Equal(0.9f, loadingBar.GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void FailedShowsItsDialogLaterAndRestartLoadsTheSceneAgain()
    {
        Race();
        Start();
        LevelControl.instance.GameStatusChange(GameStatus.Failed);
        Scenes.Play(3);
        Assert.Null(Find("Failed Dialog"));
        Scenes.Play(0.2f);
        Assert.NotNull(Find("Failed Dialog"));
        // Kept to prove that Restart builds a new LevelControl, not the old one reused.
        LevelControl level = LevelControl.instance;
        Buttons.Restart();
        Scenes.Play(0.3f);
        Assert.Equal(4, Application.loadedLevel);
        Assert.NotSame(level, LevelControl.instance);
        Assert.Null(Find("Failed Dialog"));
        Assert.NotNull(Find("Play Dialog"));
    }
}
