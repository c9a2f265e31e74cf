/*
 * Checks the menu scene. Each test is a fresh game run set up by the GameTest constructor, and
 * Menu saves the window to open on before it builds scene 1 and plays a frame. Buttons go through
 * GUIEvents or the scripts' own methods. Results are read from what Find can see and from
 * PlayerPrefs. PlayerPrefs set before Menu() stand for what a previous session saved.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensOnTheSavedWindowAndButtonsMoveBetweenWindows()
    {
        Menu("Home");
        Assert.NotNull(Find("Home"));
        Assert.Null(Find("Level List"));
        Buttons.MenuSettings_click();
        Assert.NotNull(Find("Settings"));
        Assert.Null(Find("Home"));
        // From Settings, Back returns home; from home, Back opens the quit dialog.
        Buttons.MenuBackButton_Click();
        Assert.NotNull(Find("Home"));
        Buttons.MenuBackButton_Click();
        Assert.NotNull(Find("Quit Dialog"));
        Buttons.MenuQuitNo_click();
        Assert.NotNull(Find("Home"));
        Assert.Null(Find("Quit Dialog"));
        Buttons.MenuStartButton_Click();
        Assert.NotNull(Find("Level List"));
        Assert.Null(Find("Home"));

        // Loads the menu again within the same run; with "Level" saved it opens on the level list.
        Menu("Level");
        Assert.NotNull(Find("Level List"));
        Assert.Null(Find("Home"));
    }

    [Fact]
    public void SoundAndMusicChoicesAreObeyedAndKeptForTheNextStart()
    {
        Menu();
        Buttons.MenuMusic_click(false);
        Assert.False(PlaySound.audioEffect.isPlaying);
        Buttons.MenuSound_click(false);

        // The next start of the game loads what was saved.
        MyAudioSettings.soundEffects = 1;
        MyAudioSettings.background = 1;
        Menu();
        Buttons.MenuBackButton_Click();
        // A button click with sound on would leave a "One shot audio" object behind, so none means
        // sound effects stayed off.
        Assert.Null(Find("One shot audio"));
        Assert.False(PlaySound.audioEffect.isPlaying);
        Buttons.MenuMusic_click(true);
        Assert.True(PlaySound.audioEffect.isPlaying);
    }

    [Fact]
    public void CarShopBrowsesBuysAndSelects()
    {
        Menu();
        CarMenu shop = Find("Shop").GetComponent<CarMenu>();
        shop.OnClickNext();
        Scenes.Play(0.1f);
        Assert.Equal("Black Mamba", Text("Car Name"));
        // The second car shows its own stats, 0.7 for acceleration.
        Assert.Equal(0.7f, shop.Acc.value);
        Assert.Equal("Buy This Car For $1000", Text("Price"));
        shop.OnClickPrevious();
        Scenes.Play(0.1f);
        Assert.Equal("Blue Bird", Text("Car Name"));
        // The free first car has no Buy button.
        Assert.Null(Find("Buy"));

        shop.OnClickNext();
        shop.OnClickBuy();
        Assert.Equal("Not Enough Money", Text("Message"));
        Assert.False(PlayerPrefs.HasKey("CarBought2"));
        PlayerPrefs.SetFloat("money", 1500);
        // Moving away and back lets the shop show the car again with the new balance.
        shop.OnClickPrevious();
        shop.OnClickNext();
        shop.OnClickBuy();
        // The saved value is the car's number: 1500 - 1000 leaves 500, shown as "$ 500", and the
        // old message is cleared.
        Assert.Equal(2, PlayerPrefs.GetInt("CarBought2"));
        Assert.Equal(500, PlayerPrefs.GetFloat("money"));
        Assert.Equal("$ 500", Text("Money"));
        Assert.Equal("", Text("Message"));
        shop.OnClickPrevious();
        shop.OnClickSelect();
        Assert.Equal(1, PlayerPrefs.GetInt("CarNo"));
    }

    [Fact]
    public void LevelListUnlocksSavedProgressAndStartsALevelForEnergy()
    {
        Menu();
        // A new player has level 1 open. With currentLevel1 at 2, locks through 3 are lifted:
        // progress plus one.
        Assert.Null(Find("Lock 1"));
        Assert.NotNull(Find("Lock 2"));

        PlayerPrefs.SetInt("currentLevel1", 2);
        Menu();
        Assert.Null(Find("Lock 3"));
        Assert.NotNull(Find("Lock 4"));
        GUIlevelManager.instance.OnClickLevel1(1);
        Assert.NotNull(Find("Control Panel"));
        Assert.Null(Find("Shop"));
        GUIlevelManager.instance.ChangeController(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        // 100 - 20 = 80, and Race1 is index 4.
        Assert.Equal(80, MenuGUIManager.instance.energycroll.value);
        Assert.Equal(Array.IndexOf(Scenes.names, "Race1"), Engine.sceneAsked);

        Menu();
        // Below the 20 a level costs, the refill panel replaces the level list and no scene loads.
        MenuGUIManager.instance.energycroll.value = 10;
        GUIlevelManager.instance.OnClickLevel1(1);
        Scenes.Play(0.2f);
        Assert.NotNull(Find("Refill Energy"));
        Assert.Null(Find("Level List"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void EnergySpentStaysSpentAndFillsAgainOverTime()
    {
        // With a control scheme already saved, the level loads in the next frame without asking
        // for a scheme.
        PlayerPrefs.SetInt("Controls", 0);
        Menu();
        GUIlevelManager.instance.OnClickLevel1(1);
        Scenes.Play(0.1f);
        Assert.Equal(4, Application.loadedLevel);
        Scenes.Play(0.1f);
        Buttons.GotoMenu(true);
        Scenes.Play(0.2f);
        Assert.Equal(1, Application.loadedLevel);
        // Only a little has been regained by the time the menu is back, since energy refills only
        // while the menu runs.
        Assert.InRange(MenuGUIManager.instance.energycroll.value, 80, 80.1f);

        // 60 s at 20/300 per second gives 4, about 84. Another 300 s would pass 100, so the bar is
        // capped and EnergyUsed is cleared.
        Scenes.Play(60);
        Assert.InRange(MenuGUIManager.instance.energycroll.value, 84, 84.2f);
        Scenes.Play(300);
        Assert.Equal(100, MenuGUIManager.instance.energycroll.value);
        Assert.Equal(0, PlayerPrefs.GetInt("EnergyUsed"));
    }

    [Fact]
    public void MapPlayLoadsTheSelectedLevel()
    {
        PlayerPrefs.SetInt("currentLevel1", 2);
        Menu();
        Buttons.MapPlay_click();
        // Loading shows at once, and the level loads 0.2 s later.
        Assert.NotNull(Find("Loading"));
        Scenes.Play(0.2f);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void ShareClicksAndMoreOpensTheStorePage()
    {
        Menu();
        Buttons.Share_Click();
        Assert.NotNull(Find("One shot audio"));

        // Console output is captured to read the address More opens, and restored in finally even
        // if the click throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { Buttons.More_Click(); }
        finally { Console.SetOut(console); }
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.real.bike.stunts", output.ToString());
    }
}
