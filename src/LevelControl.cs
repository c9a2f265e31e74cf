/*
 * Runs one level's game state: it keeps the current status, shows the matching dialogs, pauses and
 * restores the time scale, and starts async scene loads while a loading slider tracks their
 * progress. Escape and the UI button handlers all go through GameStatusChange, which ignores a
 * repeat status, any change once a load has begun, and any change while locked. Each accepted
 * change sets the status, the background music and the dialogs, then runs UpdatePrefs. Start
 * passes the status with a postfix increment, so the field differs from the argument and the guard
 * lets the starting status through.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelControl : MonoBehaviour {

    public GameStatus gameStatus;
    public GameObject playDialog;
    public GameObject joystick;
    public GameObject pauseDialog;
    public GameObject clearDialog;
    public GameObject failedDialog;
    public GameObject levelLoadingObj;
    public GameObject Radar;
    public GameObject Map;
    /// <summary>
    /// Time scale saved when pausing and restored on unpause; Start seeds it with the current
    /// scale.
    /// </summary>
    float pausedTime;
    /// <summary>
    /// Non-null once a load has started; it blocks all later status changes and drives the loading
    /// slider.
    /// </summary>
    AsyncOperation level;
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static LevelControl instance = null;
    /// <summary>
    /// While true, GameStatusChange ignores every request.
    /// </summary>
    public bool locked = false;

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {

        // set game start status
        pausedTime = Time.timeScale;

        // init game status
        GameStatusChange(gameStatus++);
    }

    // Update is called once per frame
    void Update() {
        // Escape toggles pause only in these three statuses, so it does nothing while the map, a
        // result dialog or a load has the status.
        if (gameStatus == GameStatus.Playing || gameStatus == GameStatus.Resume || gameStatus == GameStatus.Pause)
            if (pauseDialog.activeInHierarchy == false && Input.GetKeyDown(KeyCode.Escape))
                GameStatusChange(GameStatus.Pause);
            else if (pauseDialog.activeInHierarchy == true && Input.GetKeyDown(KeyCode.Escape))
                GameStatusChange(GameStatus.Resume);

        // Mirrors the async load's progress (a fraction) on the loading object's slider each
        // frame.
        if (level != null)
            levelLoadingObj.GetComponentInChildren<Slider>().value = level.progress;
    }

    string GetTimeString(float levelTimer) {
        // Zero or negative time shows as "00:00".
        if (levelTimer <= 0)
            return "00:00";

        // Example: 125.7 seconds gives 2 minutes and 5 seconds, which format as "02:05".
        var minuteNumber = Mathf.Floor(levelTimer / 60);
        var secondNumber = Mathf.Floor(levelTimer % 60);

        // Each part is padded to two digits, but minutes above 99 print in full, so 6000 seconds
        // gives "100:00".
        return string.Empty + (minuteNumber < 10 ? "0" : string.Empty) + minuteNumber + ":" + (secondNumber < 10 ? "0" : string.Empty) + secondNumber;
    }


    /// <summary>
    /// Game Dialogs and buttons functions
    ///     * MapButton_Click
    ///     * MenuButton_Click
    ///     
    /// </summary>
    /// <param name="show"></param>
    public void MapButton_Click(bool show) {
        // Opening the map uses defaultStatus, which hides every dialog and the joystick but leaves
        // the time scale alone.
        if (show) {
            Map.SetActive(true);
            GameStatusChange(GameStatus.defaultStatus);
        } else {
            Map.SetActive(false);
            // Closing it resumes, which brings the HUD back and restores the saved time scale.
            GameStatusChange(GameStatus.Resume);
        }
    }

    /// <summary>
    /// The parameter shadows the load field, so level inside this method is only the menu choice.
    /// </summary>
    public void MenuButton_Click(bool level) {
        GameStatusChange(GameStatus.defaultStatus);
        // Saves which menu panel to open under the "MenuWindow" key.
        if (level == true)
            PlayerPrefs.SetString("MenuWindow", "Level");
        else
            PlayerPrefs.SetString("MenuWindow", "Home");

        // Destroy Env gameObject
        GameObject envObj = GameObject.Find("Env");
        // Destroys the object named "Env" if the scene has one.
        if (envObj)
            Destroy(envObj);

        // Loads scene index 1; LevelLoader's own defaultStatus request returns early because the
        // status is already set.
        LevelLoader(1);
    }

    public void GameStatusChange(GameStatus gs) {
        // Once LevelLoader has stored the load, every later request returns here.
        if (gs == gameStatus || level != null || locked == true)
            return;

        if (gs == GameStatus.defaultStatus) {
            gameStatus = GameStatus.defaultStatus;
            // Music plays or stays paused according to the background setting.
            PlaySound.BgMusicCheck();
            ChangeDialogStatus();
        }
        else if (gs == GameStatus.Resume) {
            gameStatus = GameStatus.Resume;
            PlaySound.BgMusicCheck();
            ChangeDialogStatus();
        }
        else if (gs == GameStatus.Playing) {
            gameStatus = GameStatus.Playing;
            PlaySound.BgMusicCheck();
            ChangeDialogStatus();
        }
        else if (gs == GameStatus.Pause) {
            gameStatus = GameStatus.Pause;
            PlaySound.PauseBgMusic();
            ChangeDialogStatus();
        }
        else if (gs == GameStatus.Restart) {
            gameStatus = GameStatus.Restart;
            PlaySound.PauseBgMusic();
            // LevelLoader moves the status to defaultStatus before it stores the load, so the next
            // ChangeDialogStatus call works on defaultStatus.
            LevelLoader(Application.loadedLevel);
            ChangeDialogStatus();
        }
        else if (gs == GameStatus.Failed) {
            gameStatus = GameStatus.Failed;
            PlaySound.PauseBgMusic();
            // The dialog appears 3.1 seconds later through Invoke, which calls the method by name,
            // so renaming ChangeDialogStatus breaks this call silently.
            Invoke("ChangeDialogStatus", 3.1f);
        }
        else if (gs == GameStatus.Clear) {
            gameStatus = GameStatus.Clear;
            PlaySound.PauseBgMusic();
            Invoke("ChangeDialogStatus", 3.1f);
        }
        else {
            // Any other enum value only logs, but UpdatePrefs below still runs.
            print("Nothing Changed in GameStatus");
        }

        // Runs after every accepted change, so a Clear is recorded as soon as it is set, not when
        // its dialog appears.
        UpdatePrefs();
    }

    void UpdateScoreOnGUI() {
        switch (gameStatus) {
            case GameStatus.Clear:
                break;
            case GameStatus.Failed:
                break;
            default:
                print("Nothing Changed in scores");
                break;
        }
    }

    /// <summary>
    /// Update Prefs
    /// </summary>
    void UpdatePrefs() {
        switch (gameStatus) {
            case GameStatus.Clear:
                // Example: clearing the scene at build index 3 gives 2.
                int newLvl = Application.loadedLevel - 1;
                if (PlayerPrefs.HasKey("currentLevel") == false) {
                    PlayerPrefs.SetInt("currentLevel", newLvl);
                } else {
                    // Last Clear Stage is 'PlayerPrefs.GetInt("currentLevel");'
                    if (newLvl > PlayerPrefs.GetInt("currentLevel"))
                        PlayerPrefs.SetInt("currentLevel", newLvl);
                }
                break;
            case GameStatus.Failed:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Level Loader Function
    /// </summary>
    /// <param name="levelIndex"></param>
    void LevelLoader(int levelIndex) {
        // change game status to defaultStatus
        GameStatusChange(GameStatus.defaultStatus);

        // Shows the loading object whose slider Update fills.
        levelLoadingObj.SetActive(true);
        // Storing the operation here also locks GameStatusChange for the rest of this scene.
        level = Application.LoadLevelAsync(levelIndex);
        // Pause, Clear and Failed leave the time scale at 0, so it is set back to normal speed
        // before the new scene.
        if (Time.timeScale < 1)
            Time.timeScale = 1;
    }

    /// <summary>
    /// Puts a new empty object at the same world position and rotation between the camera's parent
    /// and that parent's own parent, then turns on the parent's Animator. The main camera must have
    /// a parent carrying an Animator, or this throws.
    /// </summary>
    void PlayerIsDead() {
        // Camera parent
        GameObject parent = Camera.main.transform.parent.gameObject;
        GameObject newParent = new GameObject("Camera Parent");
        Transform grandParent = parent.transform.parent;
        // The parent is detached first and then re-attached under the new object, which keeps its
        // world pose.
        parent.transform.parent = null;
        newParent.transform.position = parent.transform.position;
        newParent.transform.rotation = parent.transform.rotation;
        newParent.transform.parent = grandParent;
        parent.transform.parent = newParent.transform;
        parent.GetComponent<Animator>().enabled = true;
    }

    void UpdateAdsStatus() {
        switch (gameStatus) {
            case GameStatus.Playing:
            case GameStatus.defaultStatus:
            case GameStatus.Resume:
                break;
            case GameStatus.Clear:
                break;
            case GameStatus.Failed:
                break;
            case GameStatus.Pause:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Change Dialogs Status
    /// </summary>
    void ChangeDialogStatus() {
        // Every listed case sets all five objects, so the result does not depend on which dialog
        // was open before.
        switch (gameStatus) {
            case GameStatus.defaultStatus:
                clearDialog.SetActive(false);
                playDialog.SetActive(false);
                joystick.SetActive(false);
                pauseDialog.SetActive(false);
                failedDialog.SetActive(false);
                break;
            case GameStatus.Playing:
                playDialog.SetActive(true);
                joystick.SetActive(true);
                pauseDialog.SetActive(false);
                clearDialog.SetActive(false);
                failedDialog.SetActive(false);
                // Playing and Resume unpause; Pause, Clear and Failed pause; defaultStatus and
                // Restart leave the time scale unchanged.
                PauseTimeScaleToggle(false);
                break;
            case GameStatus.Pause:
                pauseDialog.SetActive(true);
                joystick.SetActive(false);
                clearDialog.SetActive(false);
                failedDialog.SetActive(false);
                playDialog.SetActive(false);
                PauseTimeScaleToggle(true);
                break;
            case GameStatus.Resume:
                playDialog.SetActive(true);
                joystick.SetActive(true);
                pauseDialog.SetActive(false);
                clearDialog.SetActive(false);
                failedDialog.SetActive(false);
                PauseTimeScaleToggle(false);
                break;
            case GameStatus.Restart:
                pauseDialog.SetActive(false);
                joystick.SetActive(false);
                clearDialog.SetActive(false);
                failedDialog.SetActive(false);
                playDialog.SetActive(false);
                break;
            case GameStatus.Clear:
                clearDialog.SetActive(true);
                joystick.SetActive(false);
                pauseDialog.SetActive(false);
                failedDialog.SetActive(false);
                playDialog.SetActive(false);
                PauseTimeScaleToggle(true);
                break;
            case GameStatus.Failed:
                failedDialog.SetActive(true);
                joystick.SetActive(false);
                pauseDialog.SetActive(false);
                clearDialog.SetActive(false);
                playDialog.SetActive(false);
                PauseTimeScaleToggle(true);
                break;
            default:
                print("Nothing Changed in Dialog");
                break;
        }
        UpdateAdsStatus();
    }

    /// <summary>
    /// Pause Control timeScale to pause the game
    /// </summary>
    /// <param name="pause"></param>
    void PauseTimeScaleToggle(bool pause) {
        // The scale is saved only while it is above zero, so a saved value is never 0. Example: at
        // 1 a pause saves 1 and sets 0, and the later unpause sets 1 again.
        if (Time.timeScale > 0 && pause) {
            pausedTime = Time.timeScale;
            Time.timeScale = 0;         // Pause Game
        }
        else
            Time.timeScale = pausedTime;
    }
}
