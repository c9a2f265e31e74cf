/*
 * Keeps the sound effects and background music on/off flags as static ints, where 1 means on and 0
 * means off. Awake loads them from PlayerPrefs when the keys exist.
 */
using UnityEngine;

public class MyAudioSettings : MonoBehaviour {

    public static int background = 1;
    public static int soundEffects = 1;

    private void Awake() {
        AudioListener.volume = 0;
        if (PlayerPrefs.HasKey("SFX") == true)
            soundEffects = PlayerPrefs.GetInt("SFX");

        if (PlayerPrefs.HasKey("BackgroundSound") == true)
            background = PlayerPrefs.GetInt("BackgroundSound");

        AudioListener.volume = 1;
    }

    /// <summary>
    /// On / Off sound effects and save state
    /// </summary>
    public static int ToggleSaveSoundEffectsSettings() {
        // 1 minus the flag flips 1 to 0 and 0 to 1. The new value is saved and returned, but the
        // static field itself is not changed here.
        PlayerPrefs.SetInt("SFX", 1 - soundEffects);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("SFX");
    }

    /// <summary>
    /// On / Off backgound sound and save state
    /// </summary>
    public static int ToggleSaveBackgroundSoundSettings() {
        // Same flip as for effects, applied to the background setting.
        PlayerPrefs.SetInt("BackgroundSound", 1 - background);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("BackgroundSound");
    }

}
