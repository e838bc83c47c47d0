/*
 * Drives the main menu scene. On start it seeds saved progress and currency in PlayerPrefs, hides
 * the remove-ads button once ads are removed, and shows the first vehicle by calling nextCar.
 * nextCar and prevCar cycle currentCharacter through cars with wraparound, then set the lock
 * image, select and unlock buttons and price text from per-vehicle unlock flags. unlockCharacter
 * spends currency to set those same flags. Panel toggles show dialogs together with lockImg,
 * navigation methods store state in GameConstants and load scenes, and onSuccess writes purchase
 * grants to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handlers here are public so UI events can call them. The navigation and link handlers play
/// btnSound first; the panel, exit and purchase handlers do not.
/// </summary>
public class MainMenu : MonoBehaviour {

    public AudioSource btnSound;
    public GameObject exitPanel;
    public GameObject loading;
    public GameObject removeAdsBtn;
    public GameObject carPOS;
    public GameObject car;
    /// <summary>
    /// Vehicle models in display order. Entry i is shown when currentCharacter is i + 1, and only
    /// the first five positions have lock handling in nextCar and prevCar.
    /// </summary>
    public GameObject[] cars;
    /// <summary>
    /// One-based index into cars. Start calls nextCar, so a starting value of 0 becomes 1 and
    /// cars[0] is shown. toModeSelection copies this value to GameConstants.activeCharacter.
    /// </summary>
    public int currentCharacter;
    /// <summary>
    /// Lock overlay for the shown vehicle. It is also hidden whenever a dialog panel opens and
    /// shown again when one closes.
    /// </summary>
    public GameObject lockImg;
    public GameObject selectBtn;
    public GameObject unlockBtn;
    public GameObject confirmationPanel;
    public GameObject completionPanel;
    public GameObject completionPanel2;
    /// <summary>
    /// Message body for completionPanel2, filled in by toggleCompletionPanel2.
    /// </summary>
    public Text completionText;
    public GameObject storePanel;
    public Text priceTxt;

	/// <summary>
	/// Rewritten every frame in Update from the saved currency.
	/// </summary>
	public Text playerCurrency;

    // Use this for initialization

	void Start () {
        // Time.timeScale is global and persists across scene loads, so a value of 0 set in another
        // scene would otherwise carry into this menu.
        Time.timeScale = 1;
        // Defaults are written only when a key is absent, so existing progress and currency are
        // kept. A new player starts with one unlocked level and 0 currency.
        if (PlayerPrefs.HasKey(GameConstants.unlockedLevels))
        {
        }
        else
        {
            PlayerPrefs.SetInt(GameConstants.unlockedLevels, 1);
        }

        if (PlayerPrefs.HasKey(GameConstants.currency))
        {
        }
        else
        {
            PlayerPrefs.SetInt(GameConstants.currency, 0);
        }
        // removeAds becomes 1 on every onSuccess path, so after any purchase this button stays
        // hidden on later visits.
        if (PlayerPrefs.GetInt(GameConstants.removeAds, 0) == 1)
        {
            removeAdsBtn.SetActive(false);
        }
        Screen.orientation = ScreenOrientation.Landscape;
        Analytics.LogScreen("MainMenu");
        // Advances currentCharacter from its starting value and builds the vehicle display. As a
        // side effect, btnSound also plays once when the menu opens.
        nextCar();
    }
	
	// Update is called once per frame
	void Update () {
        // Escape opens the exit panel only while GameConstants.policyPanelOn is true.
        // PrivacyPolicy sets that flag once the policy is accepted or its panel is closed through
        // togglePrivacyPanel.
        if (GameConstants.policyPanelOn && Input.GetKeyUp(KeyCode.Escape))
        {
            TsAdsManager.ShowChartboost();
            toggleExitScreen(true);
        }

		// Reading PlayerPrefs each frame means unlock spending and purchases appear without any
		// explicit refresh call.
		playerCurrency.text = PlayerPrefs.GetInt (GameConstants.currency, 0).ToString ();
    }

    public void toCharacterSelection()
    {
        btnSound.Play();
        loading.SetActive(true);
        Application.LoadLevel("CharacterSelection");
    }

    public void toLevelSelection()
    {
        btnSound.Play();
        Application.LoadLevel("LevelSelection");
    }

    public void toModeSelection()
    {
        btnSound.Play();
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        // Stores the chosen vehicle for later scenes. SelectVehicle, for example, shows its large
        // car only when activeCharacter is 1.
        GameConstants.activeCharacter = currentCharacter;
        Application.LoadLevel("ModeSelection");
    }

    public void toVehicleSelection()
    {
        btnSound.Play();
        Application.LoadLevel("VehicleSelection");
    }

    public void RateUs()
    {
        btnSound.Play();
        Application.OpenURL(GameConstants.rateUsLink);
    }

    public void Marketing()
    {
        btnSound.Play();
        Application.OpenURL(GameConstants.marketingLink);
    }

    public void MoreApps()
    {
        btnSound.Play();
        Application.OpenURL(GameConstants.moreAppsLink);
    }

    /// <summary>
    /// Update opens this panel on Escape, and NoResumePlay closes it.
    /// </summary>
    public void toggleExitScreen(bool val)
    {
        if (val)
        {
            exitPanel.SetActive(true);
        }
        else
        {
            exitPanel.SetActive(false);
        }
    }

    public void YesExit()
    {
        Application.Quit();
    }

    public void NoResumePlay()
    {
        toggleExitScreen(false);
    }

    /// <summary>
    /// Tries to unlock the vehicle currently shown. Vehicle n (2 to 5) is stored under key car(n-1)
    /// and costs 25000 × (n-1). For example, with 30000 currency, buying vehicle 2 sets car1 to 1
    /// and leaves 5000. On success the lock UI is cleared just as nextCar does for an owned
    /// vehicle. Vehicles 6 and 7 have no purchase branch and only open completionPanel2; vehicle 1
    /// and any other value do nothing.
    /// </summary>
    public void unlockCharacter()
    {
        switch (currentCharacter)
        {
            case 2:
                // The balance is checked with >= before the same amount is subtracted, so a
                // purchase never leaves the stored currency negative.
                if (PlayerPrefs.GetInt(GameConstants.currency) >= 25000)
                {
                    PlayerPrefs.SetInt(GameConstants.car1, 1);
                    PlayerPrefs.SetInt(GameConstants.currency, PlayerPrefs.GetInt(GameConstants.currency) - 25000);
                    // Save writes the new flag and balance to disk now, rather than waiting for
                    // the application to exit.
                    PlayerPrefs.Save();
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    // Only vehicle 2 uses completionPanel when currency is short. Vehicles 3 to 5
                    // use completionPanel2 with a message instead.
                    toggleCompletionPanel(true);
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt(GameConstants.currency) >= 50000)
                {
                    PlayerPrefs.SetInt(GameConstants.car2, 1);
                    PlayerPrefs.SetInt(GameConstants.currency, PlayerPrefs.GetInt(GameConstants.currency) - 50000);
                    PlayerPrefs.Save();
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    toggleCompletionPanel2(true, "Complete Level 20 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
                }
                break;
            case 4:
                if (PlayerPrefs.GetInt(GameConstants.currency) >= 75000)
                {
                    PlayerPrefs.SetInt(GameConstants.car3, 1);
                    PlayerPrefs.SetInt(GameConstants.currency, PlayerPrefs.GetInt(GameConstants.currency) - 75000);
                    PlayerPrefs.Save();
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    toggleCompletionPanel2(true, "Complete Level 20 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
                }
                break;
            case 5:
                if (PlayerPrefs.GetInt(GameConstants.currency) >= 100000)
                {
                    PlayerPrefs.SetInt(GameConstants.car4, 1);
                    PlayerPrefs.SetInt(GameConstants.currency, PlayerPrefs.GetInt(GameConstants.currency) - 100000);
                    PlayerPrefs.Save();
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                 	priceTxt.text = string.Empty;
				}
                else
                {
                    toggleCompletionPanel2(true, "Complete Level 20 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
                }
                break;
            case 6:
                toggleCompletionPanel2(true, "Complete Level 20 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
                break;
            case 7:
                toggleCompletionPanel2(true, "Complete Level 25 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opening any of these panels hides lockImg, and closing one turns it back on regardless of
    /// whether the shown vehicle is locked. Through these methods, lockImg and the panel are not
    /// visible at the same time.
    /// </summary>
    public void toggleConfirmationPanel(bool val)
    {
        if (val)
        {
            lockImg.SetActive(false);
            confirmationPanel.SetActive(true);

        }
        else
        {
            lockImg.SetActive(true);
            confirmationPanel.SetActive(false);
        }
    }

    public void toggleCompletionPanel(bool val)
    {
        if (val)
        {
            lockImg.SetActive(false);
            completionPanel.SetActive(true);

        }
        else
        {
            lockImg.SetActive(true);
            completionPanel.SetActive(false);
        }
    }

    public void toggleStorePanel (bool val)
    {
        if (val)
        {
            lockImg.SetActive(false);
            storePanel.SetActive(true);

        }
        else
        {
            lockImg.SetActive(true);
            storePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Has the same effect as toggleCompletionPanel2 with false, but takes no message argument.
    /// </summary>
    public void hideCompletionPanel2()
    {
        lockImg.SetActive(true);
        completionPanel2.SetActive(false);
    }

    public void toggleCompletionPanel2(bool val, string str)
    {
        if (val)
        {
            lockImg.SetActive(false);
            completionText.text = str;
            completionPanel2.SetActive(true);

        }
        else
        {
            lockImg.SetActive(true);
            completionPanel2.SetActive(false);
        }
    }

    /// <summary>
    /// Steps to the next vehicle and wraps after the last one. With five cars, currentCharacter 5
    /// becomes 6, which exceeds cars.Length and resets to 1. Each case hides every car and shows
    /// cars[currentCharacter - 1]. Vehicle 1 is always unlocked; vehicles 2 to 5 read keys car1 to
    /// car4 and either clear the price or show the lock, the unlock button and the price.
    /// </summary>
    public void nextCar() {
        btnSound.Play();
        // car is a separate object from the cars array; it is only moved back to carPOS here, not
        // swapped.
        car.transform.position = carPOS.transform.position;
        currentCharacter += 1;
        if (currentCharacter > cars.Length)
        {
            currentCharacter = 1;
        }

        // Cases 1 to 5 all overwrite this text. It survives only in the default case, when cars
        // holds more than five entries and the sixth or a later one is selected.
        priceTxt.text = "Price is: 25000";

        switch (currentCharacter)
        {
            case 1:
                // Hiding every car before showing one leaves only the selected model active.
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                // Converts the one-based selection to an array index. The wraparound above keeps
                // it within the bounds of cars.
                cars[currentCharacter - 1].SetActive(true);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);
                priceTxt.text = string.Empty;
                break;
            case 2:
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                cars[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                    priceTxt.text = "Price is: 25000";
                }
                break;
            case 3:
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                cars[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                    priceTxt.text = "Price is: 50000";
                }
                break;
            case 4:
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                cars[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car3) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                    priceTxt.text = "Price is: 75000";
                }
                break;
            case 5:
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                cars[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car4) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                    priceTxt.text = "Price is: 100000";
                }
                break;
            // For positions 6 and beyond, no car is hidden or shown and the lock UI is left
            // untouched, so the previously shown model stays visible.
            default:
                Debug.Log("next def");
                break;
        }
    }

    /// <summary>
    /// Mirrors nextCar but steps backwards: from 1 it drops to 0 and wraps to cars.Length, for
    /// example 5 with five cars. Unlike nextCar it does not preset the price text, so the default
    /// case keeps whatever the last case wrote.
    /// </summary>
    public void prevCar() {
        btnSound.Play();
        car.transform.position = carPOS.transform.position;
        currentCharacter -= 1;
        // Only exactly 0 triggers the wrap. Start has already run nextCar, which makes
        // currentCharacter at least 1 before any call here.
        if (currentCharacter == 0)
        {
            currentCharacter = cars.Length;
        }
        switch (currentCharacter)
        {
            case 1:
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                cars[currentCharacter - 1].SetActive(true);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);
                priceTxt.text = string.Empty;
                break;
            case 2:
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                cars[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                    priceTxt.text = "Price is: 25000";
                }
                break;
            case 3:
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                cars[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                    priceTxt.text = "Price is: 50000";
                }
                break;
            case 4:
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                cars[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car3) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                    priceTxt.text = "Price is: 75000";
                }
                break;
            case 5:
                for (int i = 0; i < cars.Length; i++)
                {
                    cars[i].SetActive(false);
                }
                cars[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car4) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceTxt.text = string.Empty;
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                    priceTxt.text = "Price is: 100000";
                }
                break;
            default:
                Debug.Log("prev def");
                break;
        }
    }

    /// <summary>
    /// Purchase success callback that grants content by product id and saves it once per case.
    /// Vehicles are granted through keys car1 to car6, levels by setting unlockedLevels to 60, and
    /// ad removal through removeAds plus hiding the banner and the button. A repeated callback
    /// rewrites the same values, but the analytics event is logged again.
    /// </summary>
    public void onSuccess(Sdkbox.Product product)
    {
        Debug.Log("onSuccess: " + product.name);
        switch (product.id)
        {
            // The test product id grants everything the unlock-all case below does.
            case "android.test.purchased":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.SetInt(GameConstants.car4, 1);
                PlayerPrefs.SetInt(GameConstants.car5, 1);
                PlayerPrefs.SetInt(GameConstants.car6, 1);
                // unlockedLevels is overwritten with 60 rather than raised, so any stored value is
                // replaced.
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                removeAdsBtn.SetActive(false);
                Analytics.LogEvent("InAppPurchase", "testPurchased", 1);
                break;
            case "calvavex.dcp.removeads":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                Debug.Log("removeAd Complete: ");
                removeAdsBtn.SetActive(false);
                Analytics.LogEvent("InAppPurchase", "removeAds", 1);
                break;
            // Unlocks vehicles only. Ads, levels and the remove-ads button are left as they were.
            case "calvavex.dcp.unlockselection":
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.SetInt(GameConstants.car4, 1);
                PlayerPrefs.SetInt(GameConstants.car5, 1);
                PlayerPrefs.SetInt(GameConstants.car6, 1);
                PlayerPrefs.Save();
                Debug.Log("unlock Slection Complete: ");
                Analytics.LogEvent("InAppPurchase", "UnlockSelection", 1);
                break;
            case "calvavex.dcp.unlocklevels":
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);
                PlayerPrefs.Save();
                Debug.Log("unlock levels Complete: ");
                Analytics.LogEvent("InAppPurchase", "unlockLevels", 1);
                break;
            case "calvavex.dcp.unlockall":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.SetInt(GameConstants.car4, 1);
                PlayerPrefs.SetInt(GameConstants.car5, 1);
                PlayerPrefs.SetInt(GameConstants.car6, 1);
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                removeAdsBtn.SetActive(false);
                Debug.Log("unlock ALll Complete: ");
                Analytics.LogEvent("InAppPurchase", "unlockAll", 1);
                break;
            // An unrecognised product id still saves removeAds as 1. Unlike the remove-ads case,
            // it neither hides the banner nor the button; Start hides the button on the next visit
            // to the menu.
            default:
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                Debug.Log("default removeAds");
                break;
        }
    }
}
