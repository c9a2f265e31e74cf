/*
 * Keeps this object alive across scene loads, activates the opponent car at the stored
 * "OpponentCar" index and enables the AI controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarManager : MonoBehaviour
{

   public GameObject[] CarsArray;
    
    public RCC_AICarController AIScript;

    GameObject child, parent;
    // Use this for initialization
   void Awake()
   {
       PlayerPrefs.SetInt("OpponentCar", 2);
        DontDestroyOnLoad(gameObject);
        CarsArray[PlayerPrefs.GetInt("OpponentCar")].SetActive(true);
        AIScript.enabled = true;
        


    }

    void Start()
    {
        print(parent);
        print(child);
      

    }

    // Update is called once per frame
    void Update()
    {
       


    }


}
