using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu scene windows: home, level list, settings and the quit dialog, switched through GUIEvents.
/// Also holds the energy bar that GUIlevelManager spends, kept between menu visits.
/// </summary>
public class MenuGUIManager : MonoBehaviour {

    public static MenuGUIManager instance;
    public GameObject homeWindow;
    public GameObject levelWindow;
    public GameObject settingsWindow;
    public GameObject quitDialog;
    public Slider energycroll;

    // Energy regained per second while EnergyUsed is set: the 20 of one race in five minutes.
    const float energyPerSecond = 20f / 300f;

    void Awake() {
        instance = this;
        // A new player starts with a full bar.
        energycroll.value = PlayerPrefs.GetFloat("Energy", 100);
    }

    void Start() {
        // LevelControl.MenuButton_Click saves which window the menu opens on.
        if (PlayerPrefs.GetString("MenuWindow") == "Level")
            ShowWindow(levelWindow);
        else
            ShowWindow(homeWindow);
    }

    void Update() {
        // GUIlevelManager sets EnergyUsed when it spends from a full bar; the bar fills until full.
        if (PlayerPrefs.GetInt("EnergyUsed") == 1) {
            energycroll.value += energyPerSecond * Time.deltaTime;
            if (energycroll.value >= 100) {
                energycroll.value = 100;
                PlayerPrefs.SetInt("EnergyUsed", 0);
            }
        }
        PlayerPrefs.SetFloat("Energy", energycroll.value);
    }

    void ShowWindow(GameObject window) {
        homeWindow.SetActive(window == homeWindow);
        levelWindow.SetActive(window == levelWindow);
        settingsWindow.SetActive(window == settingsWindow);
        quitDialog.SetActive(window == quitDialog);
    }

    public void MenuStartButton_Click() {
        ShowWindow(levelWindow);
    }

    public void MenuSettingsButton_Click() {
        ShowWindow(settingsWindow);
    }

    /// <summary>
    /// Every other window goes back home; on home, Back asks whether to quit.
    /// </summary>
    public void MenuBackButton_Click() {
        if (homeWindow.activeSelf)
            ShowWindow(quitDialog);
        else
            ShowWindow(homeWindow);
    }

    /// <summary>
    /// status is the setting asked for, true for on. The toggle saves and returns the opposite of
    /// the current value and leaves the static field to its caller.
    /// </summary>
    public void MenuSound_click(bool status) {
        if ((status ? 1 : 0) != MyAudioSettings.soundEffects)
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
    }

    public void MenuMusic_click(bool status) {
        if ((status ? 1 : 0) != MyAudioSettings.background)
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        PlaySound.BgMusicCheck();
    }

    public void MapLoadLevel() {
        GUIlevelManager.instance.Loading.SetActive(true);
        GUIlevelManager.instance.loadSelectedLevel();
    }
}
