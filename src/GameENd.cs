/*
 * A finish-line trigger times the race and decides the result when the player's car crosses. The
 * timer runs until the shared RCC_MobileButtons.gameEnd flag is set. If the opponent crosses first
 * with its raceOver set, the player's later crossing shows the lose panel. Otherwise it shows the
 * win panel, adds prize money to PlayerPrefs and records level progress. Either outcome sets
 * gameEnd, hides the mycollection objects and disables this trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameENd : MonoBehaviour
{
	public GameObject Opponent;

	public GameObject win;

	public GameObject lose;

	public float money;

	public float racetime;

	public Text racetimetext;

	public Text moneytext;

	public Text raceTimefail;

	public GameObject[] mycollection;

	public AdManager unityAds;

	private int levelNo;

	private CarRaceControl1 playerScript;

	public GameObject playerCar;

	public GoogleMobileAdsDemoScript AdsManager;

	private bool gameFailed;

	private void Start()
	{
		AdsManager = GameObject.FindGameObjectWithTag("Admob").GetComponent<GoogleMobileAdsDemoScript>();
		// The level number is the scene index minus 3, so scene 5 is level 2.
		levelNo = Application.loadedLevel - 3;
		racetime = 0f;
		// The child name built from CarNo (default 1) must match the name OnTriggerEnter compares
		// against.
		playerScript = playerCar.transform.Find("E36 P" + PlayerPrefs.GetInt("CarNo", 1)).GetComponent<CarRaceControl1>();
	}

	private void Update()
	{
		if (!RCC_MobileButtons.gameEnd)
		{
			// Once gameEnd is set, the time freezes at the finish value used for money and
			// display.
			racetime += Time.deltaTime;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Once the rival crosses first, gameFailed stays true, so the player's later crossing takes
		// the lose branch.
		if (other.gameObject == Opponent && Opponent.GetComponent<CarRaceControl1>().raceOver)
		{
			gameFailed = true;
		}
		if (other.gameObject.name == "E36 P" + PlayerPrefs.GetInt("CarNo", 1) && !gameFailed && playerScript.raceOver)
		{
			RCC_MobileButtons.gameEnd = true;
			AdsManager.ShowAdMobInterstitial();
			if (RCC_MobileButtons.gameEnd)
			{
				foreach (GameObject item in mycollection)
				{
					item.SetActive(false);
				}
				// Faster races pay more: a 100-second race gives 50000 / 100 = 500.
				money = 50000f / racetime;
				PlayerPrefs.SetFloat("money", PlayerPrefs.GetFloat("money") + money);
				// Minutes are not wrapped, so 125 seconds shows as 02:05.
				racetimetext.text = "Race Time: " + ((int)racetime / 60).ToString("d2") + ":" + ((int)racetime % 60).ToString("d2");
				moneytext.text = "Got Money: $" + money.ToString("f0");
				RCC_Settings.Instance.useAccelerometerForSteering = false;
				RCC_Settings.Instance.useSteeringWheelForSteering = false;
				// Levels 1 to 10 only raise currentLevel1; higher levels only raise currentLevel2,
				// stored as the offset, so level 12 stores 2.
				if (levelNo > PlayerPrefs.GetInt("currentLevel1") && levelNo < 11)
				{
					PlayerPrefs.SetInt("currentLevel1", levelNo);
				}
				else if (levelNo > 10 && levelNo - 10 > PlayerPrefs.GetInt("currentLevel2"))
				{
					PlayerPrefs.SetInt("currentLevel2", levelNo - 10);
				}
				win.SetActive(true);
				// Disabling the collider stops later triggers, so the reward is added only once.
				GetComponent<BoxCollider>().enabled = false;
			}
		}
		// Only one of the two branches can run for the player, because they test opposite values
		// of gameFailed.
		if (other.gameObject.name == "E36 P" + PlayerPrefs.GetInt("CarNo", 1) && gameFailed && playerScript.raceOver)
		{
			lose.SetActive(true);
			AdsManager.ShowAdMobInterstitial();
			RCC_MobileButtons.gameEnd = true;
			if (RCC_MobileButtons.gameEnd)
			{
				foreach (GameObject item in mycollection)
				{
					item.SetActive(false);
				}
				print("fails");
				raceTimefail.text = "Race Time: " + ((int)racetime / 60).ToString("d2") + ":" + ((int)racetime % 60).ToString("d2");
				GetComponent<BoxCollider>().enabled = false;
				RCC_Settings.Instance.useAccelerometerForSteering = false;
				RCC_Settings.Instance.useSteeringWheelForSteering = false;
			}
		}
	}
}
