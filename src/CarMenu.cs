/*
 * Car-selection menu that steps through Cars with a one-based cursor i, where car i is Cars[i-1]
 * and costs carPrice[i-1]. Next and Previous swap the visible car and show the buy controls. Buy
 * deducts the price from the PlayerPrefs float "money" and records ownership under "CarBought"+i.
 * Select stores i as "CarNo". Update runs every frame and rebuilds the buttons, sliders and name
 * from i and PlayerPrefs, so it overrides what the click handlers set: an owned car shows Select
 * instead of Buy, and car 1 never needs buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarMenu : MonoBehaviour
{

    public GameObject[] Cars;
    public Sprite u, unselect;
    int i;

    public int[] carPrice;

    public Text unlockText, lessMoneyText, CarName, totalMoneytext;
    public GameObject nextButton, previousButton, selectButton, BuyButton, PriceImage;
    public Slider Acc, spped, bracking, handling;
    public bool noAds;
    void Start()
    {
        i = 1;

    }

   /// <summary>
   /// Shows the next car before incrementing, so carPrice[i] here is the price of the car the
   /// cursor moves to: from i = 1 it shows Cars[1], hides Cars[0], prices carPrice[1] and i becomes
   /// 2.
   /// </summary>
   public void OnClickNext()
    {
        Cars[i].SetActive(true);
        Cars[i-1].SetActive(false);
        lessMoneyText.text = string.Empty;
        if (i >0)
        {
            PriceImage.SetActive(true);
            BuyButton.SetActive(true);
            selectButton.SetActive(false);
            unlockText.text = "Buy This Car For $" + carPrice[i].ToString("f0");
        }

        // Update hides the next button once i reaches Cars.Length, which keeps Cars[i] above
        // within range.
        if (i <= Cars.Length)
        {
            i++;
        }

    }

   public void OnClickBuy()
    {
        // Compares against the price of the car now shown, carPrice[i-1].
        if (PlayerPrefs.GetFloat("money") >= carPrice[i - 1])
        {
            PriceImage.SetActive(false);
            BuyButton.SetActive(false);
            selectButton.SetActive(true);
            // Buying also selects the car. CarNo is then copied under "CarBought"+i, so the stored
            // value equals i, which is the ownership test Update uses.
            PlayerPrefs.SetInt("CarNo", i);
            PlayerPrefs.SetInt("CarBought" + i, PlayerPrefs.GetInt("CarNo"));
            PlayerPrefs.SetFloat("money", PlayerPrefs.GetFloat("money") - carPrice[i - 1]);
            totalMoneytext.text = "$ " + PlayerPrefs.GetFloat("money").ToString("f0");
            print("CarBoughtCarBought" + i);
        }



        else
        {
            lessMoneyText.text = "Not Enough Money";
        }



    }

    public   void OnClickSelect()
    {
        PlayerPrefs.SetInt("CarNo", i);
    }

    /// <summary>
    /// Shows Cars[i-2] and hides Cars[i-1] before decrementing. Update hides the previous button at
    /// i == 1, which keeps i-2 from going negative.
    /// </summary>
    public void OnClickPrevious()
    {
        lessMoneyText.text = string.Empty;

        Cars[i-2].SetActive(true);
        Cars[i-1].SetActive(false);
        if (i > 1)
        {
            i--;
        }
        // These buy controls appear at once, but Update replaces them with Select when the car is
        // already owned or is car 1.
        if (i > 0)
        {
            PriceImage.SetActive(true);
            BuyButton.SetActive(true);
            selectButton.SetActive(false);
            unlockText.text = "Buy This Car For $" + carPrice[i-1].ToString("f0");
            print("carprice" + carPrice[i-1]);

        }
    
    }

    private void Update()
    {

        // With noAds set, whichever car the cursor is on is marked as bought every frame.
        if (noAds)
        {
            
            PlayerPrefs.SetInt("CarBought"+i , i);
            
        }
        if (i == PlayerPrefs.GetInt("CarNo"))
        {
            selectButton.GetComponent<Image>().sprite = u;
        }
        else
            selectButton.GetComponent<Image>().sprite = unselect;

        // Ownership holds when the stored value equals the index, matching what OnClickBuy writes.
        if (i == PlayerPrefs.GetInt("CarBought" + i))
        {
            PriceImage.SetActive(false);
            BuyButton.SetActive(false);
            selectButton.SetActive(true);

        }
      
        // Car 1 is the default car: it is always selectable and never shows a price.
        if (i == 1)
        {
            previousButton.SetActive(false);
            PriceImage.SetActive(false);
            BuyButton.SetActive(false);
            selectButton.SetActive(true);
            
            Acc.value = 0.5f;
            spped.value = 0.6f;
            bracking.value = 0.5f;
            handling.value = 0.5f;

            CarName.text = "Blue Bird";

        }
        else
        {
            previousButton.SetActive(true);

        }

        if (i >= Cars.Length)
        {
            nextButton.SetActive(false);
        }
        else
            nextButton.SetActive(true);


        // Each index from 2 to 10 sets its own name and four slider values. Any index above 10
        // keeps whatever values were last shown.
        if (i == 2)
        {
            Acc.value = 0.7f;
            spped.value = 0.6f;
            bracking.value = 0.5f;
            handling.value = 0.5f;

            CarName.text = "Black Mamba";
        }

        if (i == 3)
        {
            Acc.value = 0.75f;
            spped.value = 0.7f;
            bracking.value = 0.6f;
            handling.value = 0.4f;

            CarName.text = "Raptor";
        }

        if (i == 4)
        {
            Acc.value = 0.7f;
            spped.value = 0.7f;
            bracking.value = 0.8f;
            handling.value = 0.9f;

            CarName.text = "Mustang";
        }

        if (i == 5)
        {
            Acc.value = 0.8f;
            spped.value = 0.6f;
            bracking.value = 0.7f;
            handling.value = 0.6f;

            CarName.text = "White Hawk";
        }

        if (i == 6)
        {
            Acc.value = 0.85f;
            spped.value = 0.75f;
            bracking.value = 0.7f;
            handling.value = 0.9f;

            CarName.text = "Blue Dazzle";
        }

        if (i == 7)
        {
            Acc.value = 0.5f;
            spped.value = 0.5f;
            bracking.value = 0.5f;
            handling.value = 0.5f;

            CarName.text = "The Hornet";
        }

        if (i == 8)
        {
            Acc.value = 0.9f;
            spped.value = 0.8f;
            bracking.value = 0.5f;
            handling.value = 0.4f;

            CarName.text = "Green Viper";
        }

        if (i == 9)
        {
            Acc.value = 0.95f;
            spped.value = 0.9f;
            bracking.value = 0.8f;
            handling.value = 0.8f;

            CarName.text = "Cop Knight";
        }


        if (i == 10)
        {
            Acc.value = 0.99f;
            spped.value = 0.95f;
            bracking.value = 0.85f;
            handling.value = 0.85f;

            CarName.text = "The Thunder";
        }



    }
}
