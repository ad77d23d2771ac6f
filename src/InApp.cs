/*
 * Runs a vehicle shop over selectableVehicles, where Spawn steps forward or back with wraparound
 * and then sets the price and the Buy and Play buttons. CheckCarPrice must run before UnlockCar,
 * because it shows Buy for priced vehicles and UnlockCar then switches to Play when the vehicle's
 * saved ownership flag is 1. BuyItem compares the score with the price and opens either the
 * confirmation or the not-enough-coins window, and BuyNow spends the score and saves both score
 * and flag to PlayerPrefs. Play stores the selected index and loads LevelSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InApp : MonoBehaviour {
    public int selectedCarIndex;
    public int selectedBehaviorIndex;
    public GameObject Parent;
    public int CarPrice;
    public int PlayerScore;

    public Text PSText;

    public Text priceText;

    public GameObject Playbtn;
    public GameObject Buybtn;

    public GameObject BuyWindow;
    public GameObject NotEnoughCoins;
    public GameObject[] selectableVehicles;

    GameObject newVehicle;

    public void SelectVehicle(int index){
		selectedCarIndex = index;
    }

    /// <summary>
    /// Refreshes the price label every frame from CarPrice, so each change made by CheckCarPrice
    /// appears without a separate UI update.
    /// </summary>
    void LateUpdate()
    {
        priceText.text = CarPrice.ToString();
    }

    public void Start()
    {
        // Spawn(true) advances from the inspector value of selectedCarIndex, so with index 0 and
        // ten vehicles the first vehicle shown is index 1.
        Spawn(true);
        // GetInt returns 0 when no score has been saved yet.
        PlayerScore = PlayerPrefs.GetInt("PlayerScore");
        PSText.text = PlayerScore.ToString();
    }


    /// <summary>
    /// Sets the price for indexes 0 to 9; any other index leaves CarPrice and both buttons
    /// unchanged. Each priced index shows Buy and hides Play, leaving UnlockCar to swap them back
    /// for owned vehicles.
    /// </summary>
    public void CheckCarPrice(int index)
    {
        switch (index)
        {
            case 0:
                CarPrice = 11000;
                Buybtn.SetActive(true);
                Playbtn.SetActive(false);
                break;
            // Index 1 costs nothing; only Buy is hidden here, and Play keeps whatever state it
            // already had.
            case 1:
                CarPrice = 0;
                Buybtn.SetActive(false);
                break;
            case 2:
                CarPrice = 4500;
                Buybtn.SetActive(true);
                Playbtn.SetActive(false);
                break;
            case 3:
                CarPrice = 7500;
                Buybtn.SetActive(true);
                Playbtn.SetActive(false);
                break;
            case 4:
                CarPrice = 1100;
                Buybtn.SetActive(true);
                Playbtn.SetActive(false);
                break;
            case 5:
                CarPrice = 25000;
                Buybtn.SetActive(true);
                Playbtn.SetActive(false);
                break;
            case 6:
                CarPrice = 30000;
                Buybtn.SetActive(true);
                Playbtn.SetActive(false);
                break;
            case 7:
                CarPrice = 35000;
                Buybtn.SetActive(true);
                Playbtn.SetActive(false);
                break;
            case 8:
                CarPrice = 38000;
                Buybtn.SetActive(true);
                Playbtn.SetActive(false);
                break;
            case 9:
                CarPrice = 40000;
                Buybtn.SetActive(true);
                Playbtn.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// True steps forward and false steps back, wrapping at both ends: with ten vehicles, forward
    /// from 9 gives 0 and back from 0 gives 9. The old vehicle is deactivated before the index
    /// moves, and the new one is activated after.
    /// </summary>
    public void Spawn(bool next)
    {
        if (next == true) {
            selectableVehicles[selectedCarIndex].SetActive(false);
            selectedCarIndex++;
            if (selectedCarIndex > selectableVehicles.Length - 1)
            {
                selectedCarIndex = 0;
            }
            selectableVehicles[selectedCarIndex].SetActive(true);
        }

        if (next == false)
        {
            selectableVehicles[selectedCarIndex].SetActive(false);
            selectedCarIndex--;
            if (selectedCarIndex < 0)
            {
                selectedCarIndex = selectableVehicles.Length - 1;
            }
            selectableVehicles[selectedCarIndex].SetActive(true);
        }
        CheckCarPrice(selectedCarIndex);
        // The vehicle GameObject's name picks the UnlockCar case, so names other than "1" to "9"
        // leave the buttons as CheckCarPrice set them.
        UnlockCar(selectableVehicles[selectedCarIndex].gameObject.name);


    }

    public void Play(){
        // Saves the index under SelectedCar so the next scenes can read which vehicle was chosen.
        PlayerPrefs.SetInt ("SelectedCar", selectedCarIndex);
        SceneManager.LoadScene ("LevelSelect");
    }

    public void SelectBehavior(int index){
        selectedBehaviorIndex = index;
    }

    public void RestartScene(){
		// Reloads the active scene by its build index.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Quit(){
        Application.Quit();
    }

    public void BuyItem()
    {
        // An equal score is enough: a score of 4500 against a price of 4500 opens the confirmation
        // window.
        if (PlayerScore >= CarPrice)
        {
            BuyWindow.SetActive(true);
        }
        else
        {
            NotEnoughMoney();
        }

    }

    public void BuyNow()
    {
        // The score is not compared with the price here; only BuyItem makes that check.
        PlayerScore = PlayerScore - CarPrice;
        PlayerPrefs.SetInt("PlayerScore", PlayerScore);
        PSText.text = PlayerScore.ToString();
        // Saves the ownership flag as 1 under the vehicle object's name, the same key that
        // UnlockCar reads.
        PlayerPrefs.SetInt(selectableVehicles[selectedCarIndex].gameObject.name, 1);
        BuyWindow.SetActive(false);
        UnlockCar(selectableVehicles[selectedCarIndex].gameObject.name);
    }

    public void BuyLater()
    {
        BuyWindow.SetActive(false);
        NotEnoughCoins.SetActive(false);
    }
    public void NotEnoughMoney()
    {
        BuyWindow.SetActive(false);
        NotEnoughCoins.SetActive(true);
    }



    /// <summary>
    /// The name argument only picks the case; the flag lookup reads the name of the currently
    /// selected vehicle again. Unsaved keys read as 0, so vehicles that were never bought keep the
    /// Buy button.
    /// </summary>
    public void UnlockCar(string name)
    {
        switch (name)
        {
            // For a vehicle named "1", Play is shown and Buy is hidden whether or not the flag is
            // saved.
            case "1":
                if(PlayerPrefs.GetInt(selectableVehicles[selectedCarIndex].gameObject.name)==1)
                {
                    Buybtn.SetActive(false);
                    Playbtn.SetActive(true);
                }
                Buybtn.SetActive(false);
                Playbtn.SetActive(true);
                break;
            case "2":
                if (PlayerPrefs.GetInt(selectableVehicles[selectedCarIndex].gameObject.name) == 1)
                {
                    Buybtn.SetActive(false);
                    Playbtn.SetActive(true); 
                }
                break;
            case "3":
                if (PlayerPrefs.GetInt(selectableVehicles[selectedCarIndex].gameObject.name) == 1)
                {
                    Buybtn.SetActive(false);
                    Playbtn.SetActive(true);
                }
                break;
            case "4":
                if (PlayerPrefs.GetInt(selectableVehicles[selectedCarIndex].gameObject.name) == 1)
                {
                    Buybtn.SetActive(false);
                    Playbtn.SetActive(true);
                }
                break;
            case "5":
                if (PlayerPrefs.GetInt(selectableVehicles[selectedCarIndex].gameObject.name) == 1)
                {
                    Buybtn.SetActive(false);
                    Playbtn.SetActive(true);
                }
                break;
            case "6":
                if (PlayerPrefs.GetInt(selectableVehicles[selectedCarIndex].gameObject.name) == 1)
                {
                    Buybtn.SetActive(false);
                    Playbtn.SetActive(true);
                }
                break;
            case "7":
                if (PlayerPrefs.GetInt(selectableVehicles[selectedCarIndex].gameObject.name) == 1)
                {
                    Buybtn.SetActive(false);
                    Playbtn.SetActive(true);
                }
                break;
            case "8":
                if (PlayerPrefs.GetInt(selectableVehicles[selectedCarIndex].gameObject.name) == 1)
                {
                    Buybtn.SetActive(false);
                    Playbtn.SetActive(true);
                }
                break;
            case "9":
                if (PlayerPrefs.GetInt(selectableVehicles[selectedCarIndex].gameObject.name) == 1)
                {
                    Buybtn.SetActive(false);
                    Playbtn.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Reads the saved score with a default of 0, adds 500, saves it, and shows the saved value; a
    /// saved 1200 becomes 1700.
    /// </summary>
    public void ifVideoWatched() {
        int tempScore = PlayerPrefs.GetInt("PlayerScore", 0);
        PlayerPrefs.SetInt("PlayerScore",tempScore+500);
        PSText.text = PlayerPrefs.GetInt("PlayerScore", 0).ToString();
    }

}
