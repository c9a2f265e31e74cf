/*
 * Level-select screen. On Start it reads the highest unlocked level index from the PlayerPrefs key
 * "currentLevel"+levelIndx, hides the lock images for indices 0 through that one, and selects it.
 * Level buttons call OnClickLevel1. On first use it shows a control-choice panel instead of
 * loading, and ChangeController then stores the choice and calls OnClickLevel1 again with the
 * remembered level. Each race start costs 20 from MenuGUIManager's energy slider; with less than
 * 20 the refill panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIlevelManager : MonoBehaviour {

	public GameObject[] levelButtons;
	public Sprite[] unlocked;
	public Sprite[] current;
	/// <summary>
	/// Assigned in Start, so it is null until this object has started.
	/// </summary>
	public static GUIlevelManager instance;


    /// <summary>
    /// Zero-based index of the highest open level; levels 0 through this index are unlocked.
    /// </summary>
    int unlockedLevels;
    
	[HideInInspector]
	public int selectedLevelIndex = -1;
    public Slider levelSlider;
	public GameObject[] lockeImg;

    public int levelIndx;

    public bool noAds;

    public GameObject Loading;

    public Transform refilEnergyPanel;
    public GameObject controlPanel, shop;
    int levelnoValue;

	// Use this for initialization
	void Start () 
	{
        // This only hides lock images 0 through 9, which needs at least ten entries.
        // unlockedLevels is overwritten just below, so selectLevel still gates on the saved value.
        if (noAds)
        {
            unlockedLevels = 9;
            for (int i = 0; i <= unlockedLevels; i++)
            {
                unLockLevel(i);
            }
        }
        Loading.SetActive(false);
        instance = this;
        // GameENd saves the furthest level won; a new player has none and unlocks only the first.

        if (PlayerPrefs.HasKey("currentLevel" + levelIndx))
        {
            // With a saved value of 3, lock images 0 to 3 are hidden and level index 3 is
            // selected.
            unlockedLevels = PlayerPrefs.GetInt("currentLevel" + levelIndx);
            print(PlayerPrefs.GetInt("currentLevel" + levelIndx));
            selectLevel(unlockedLevels);
            print(PlayerPrefs.GetInt("currentLevel"));
        }
        else
            unlockedLevels = 0;

        // lockeImg needs at least unlockedLevels + 1 entries.
        for (int i = 0; i <=unlockedLevels; i++)
        {
            unLockLevel(i); 
        }

        selectLevel(unlockedLevels);

    }
	
	// Update is called once per frame
	void Update () 
	{

    }

	void unLockLevel(int index)
	{
		lockeImg[index].SetActive(false);
	}

	public void selectLevel(int index)
	{
		if (index > unlockedLevels) return; // Level hasn't been unlocked yet
		if (selectedLevelIndex == -1) {
			// Select 1st level by default
			selectedLevelIndex = index;


		} else {
			// Select the new level
			selectedLevelIndex = index;
		
		
		}
	}

	public AsyncOperation loadSelectedLevel()
	{
		//Indexes of scene start from 0.
		//0 Index is Menu. Levels start from 1.
		return Application.LoadLevelAsync(selectedLevelIndex + 1);
	}
    /// <summary>
    /// With no "Controls" key yet, this saves the level number and shows the control panel without
    /// loading anything. ChangeController later calls back with the saved number.
    /// </summary>
    public void OnClickLevel1(int levelno)
    {
        if (!PlayerPrefs.HasKey("Controls"))
        {
            levelnoValue = levelno;
            controlPanel.SetActive(true);
            shop.SetActive(false);
            // Creating the key here sends the callback from ChangeController into the else branch,
            // so the panel is not shown twice.
            PlayerPrefs.SetInt("Controls", 0); 
        }
        else
        {
            // Each start costs 20 energy: 45 drops to 25 and the level loads, while 15 opens the
            // refill panel.
            if ((MenuGUIManager.instance.energycroll.value) >= 20)
            {
                PlayerPrefs.SetInt("firstTime", 1);
                // Records the first spend made from a full bar.
                if (MenuGUIManager.instance.energycroll.value == 100)
                {
                    PlayerPrefs.SetInt("EnergyUsed", 1);
                }
                MenuGUIManager.instance.energycroll.value -= 20;
                Loading.SetActive(true);
                // Scene names are "Race" plus the button's number, so 3 loads "Race3".
                Application.LoadLevel("Race" + levelno);

            }
            else
            {
                refilEnergyPanel.gameObject.SetActive(true);
                gameObject.SetActive(false);
            }
        }
       
          
    }
    /// <summary>
    /// 0 turns off both accelerometer and steering-wheel steering, 1 enables the accelerometer, and
    /// 2 enables the steering wheel. Each case saves the choice, restores the shop, closes the
    /// panel and retries the pending level. Any other index does nothing.
    /// </summary>
    public void ChangeController(int index)
    {
        switch (index)
        {
            
                
            case 0:
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                PlayerPrefs.SetInt("Controls", 0);
                shop.SetActive(true);
                controlPanel.SetActive(false);
                OnClickLevel1(levelnoValue);
                break;
            case 1:
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                PlayerPrefs.SetInt("Controls", 1);
                shop.SetActive(true);
                controlPanel.SetActive(false);
                OnClickLevel1(levelnoValue);
                break;
            case 2:
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                PlayerPrefs.SetInt("Controls", 2);
                shop.SetActive(true);
                controlPanel.SetActive(false);
                OnClickLevel1(levelnoValue);
                break;
        }
    }
}
