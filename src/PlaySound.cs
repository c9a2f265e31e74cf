/*
 * Holds one shared AudioSource for background music plus static helpers that play effects only
 * while the effects flag is 1. Awake fills the static references, so the static methods that use
 * them need this component to have awakened first.
 */
using UnityEngine;

/// <summary>
/// Sound Effects core manager
/// </summary>
public class PlaySound : MonoBehaviour {

    public AudioClip buttonClickSound;
    public static GameObject instance;
    public static PlaySound Click;
    public static bool Done;


    public static AudioSource audioEffect = null;

    void Awake() {
        audioEffect = GetComponent<AudioSource>();
        instance = gameObject;
        Click = this;
        // Loads the background flag here as well, so it is set no matter which Awake runs first.
        if (PlayerPrefs.HasKey("BackgroundSound") == true)
            MyAudioSettings.background = PlayerPrefs.GetInt("BackgroundSound");
    }

    void Start() {
        // Starts or pauses the music from the saved setting as soon as the scene begins.
        BgMusicCheck();
        AudioListener.volume = 1;
    }

    public static void PlayEffect(AudioSource audioSrc, AudioClip clip, float volume = 1f, bool loop = false) {
        // Sound Effects check if ON
        if (MyAudioSettings.soundEffects == 1)
            if (loop) {
                // Looping plays the source's own clip; the clip and volume arguments are not used
                // in this case.
                audioSrc.Play();
            }
            else {
                // One-shot playback lets overlapping effects play on the same source.
                audioSrc.PlayOneShot(clip, volume);
            }
    }

    // Call on single sound effect that not handle with AudioSource
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) {
        // Sound Effects check if ON
        if (MyAudioSettings.soundEffects == 1)
            AudioSource.PlayClipAtPoint(clip, position, volume);
    }

    /// <summary>
    /// Plays or pauses the same shared source, so calling it again while music is playing only
    /// keeps it going.
    /// </summary>
    public static void BgMusicCheck() {
        if (MyAudioSettings.background == 1)
            audioEffect.Play();
        else
            audioEffect.Pause();
    }

    public static void PauseBgMusic() {
        audioEffect.Pause();
        // Also sends "PauseBGSound" to the same object; DontRequireReceiver means no error if
        // nothing handles it.
        instance.SendMessage("PauseBGSound", SendMessageOptions.DontRequireReceiver);
    }

    public void PlayButtonSound() {
        if (MyAudioSettings.soundEffects == 1) 
            AudioSource.PlayClipAtPoint(buttonClickSound, transform.position, MyAudioSettings.soundEffects);
    }

}
