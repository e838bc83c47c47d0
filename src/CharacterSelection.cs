/*
 * Runs the vehicle-selection screen. nextCar and prevCar cycle currentCharacter through
 * 1..characters.Length, show that model, and set the lock image and the select or unlock button
 * from a PlayerPrefs flag. Locked vehicles open different unlock panels depending on their index,
 * and a finished rewarded Unity Ads video sets the flag that vehicle 2 reads. Purchase callbacks
 * in onSuccess write vehicle flags, remove-ads and the unlocked-level count to PlayerPrefs.
 * toLevelSelection passes the chosen index on through GameConstants.activeCharacter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Sdkbox;

public class CharacterSelection : MonoBehaviour
{
    /// <summary>
    /// Played at the start of each navigation action, including the nextCar call made from Start.
    /// </summary>
    public AudioSource btnSound;
    public GameObject loading;
    /// <summary>
    /// Vehicle models in display order; vehicle n (1-based) is characters[n - 1]. The switch
    /// statements in nextCar and prevCar handle 1 to 7 explicitly.
    /// </summary>
    public GameObject[] characters;
    /// <summary>
    /// 1-based index of the vehicle on show. Start's nextCar increments it first, so an inspector
    /// value of 0 shows vehicle 1.
    /// </summary>
    public int currentCharacter;
    /// <summary>
    /// lockImg covers a locked vehicle and is hidden while any unlock panel is open.
    /// </summary>
    public GameObject lockImg,dialog;
    /// <summary>
    /// Receives the message shown when a rewarded video is not ready, is skipped or fails.
    /// </summary>
    public Text dialogTxt;
    /// <summary>
    /// After a vehicle is shown, exactly one of these is active: selectBtn when unlocked, unlockBtn
    /// when locked.
    /// </summary>
    public GameObject selectBtn, unlockBtn;
    /// <summary>
    /// Unlock panels: confirmationPanel for vehicle 2, completionPanel for vehicle 3,
    /// completionPanel2 with custom text for vehicles 4 to 7, and storePanel, which opens through
    /// toggleStorePanel.
    /// </summary>
    public GameObject confirmationPanel,completionPanel, completionPanel2,storePanel;
    /// <summary>
    /// Filled by toggleCompletionPanel2 before its panel is shown.
    /// </summary>
    public Text completionText;
    // Use this for initialization
    void Start()
    {
        // Runs before the ad setup, so the first vehicle and its buttons are in place when the
        // scene opens; it also plays btnSound.
        nextCar();
        // Unity Ads is initialised here with this ID so that IsReady in ShowRewardedAd can report
        // a ready placement.
        UnityEngine.Advertisements.Advertisement.Initialize(GameConstants.UnityAndroidAdID);
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();


    }


    /// <summary>
    /// Shows the rewardedVideo placement if it is ready. The outcome arrives in HandleShowResult,
    /// and only a Finished result unlocks anything. When no ad is ready, only dialogTxt changes.
    /// </summary>
    public void ShowRewardedAd()
    {
        btnSound.Play();
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            // resultCallback routes the outcome of this Show call to HandleShowResult.
            var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
            UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
        }
        
    }
    /// <summary>
    /// Applies the same unlock as a finished rewarded video, without the analytics event and
    /// without showing an ad.
    /// </summary>
    public void test()
    {
        PlayerPrefs.SetInt(GameConstants.car1, 1);
        PlayerPrefs.Save();
        lockImg.SetActive(false);
        confirmationPanel.SetActive(false);
        unlockBtn.SetActive(false);
        selectBtn.SetActive(true);
    }
    /// <summary>
    /// Finished saves the car1 flag, which nextCar and prevCar read for vehicle 2, and switches the
    /// UI to the unlocked state. Skipped and Failed only set the dialog text.
    /// </summary>
    private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");


                // Sends activeLevel as the value; at level 4 the design event reads
                // GamePlay:RewardedVideo:UnlockCharacter:4.
                Analytics.LogEvent("GamePlay", "RewardedVideo:UnlockCharacter",GameConstants.activeLevel);
                // PlayerPrefs.Save writes the flag to disk straight away instead of waiting for
                // the application to quit.
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.Save();
                lockImg.SetActive(false);
                confirmationPanel.SetActive(false);
                unlockBtn.SetActive(false);
                selectBtn.SetActive(true);

                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
                break;
        }
    }
    /// <summary>
    /// Opens the unlock panel that matches currentCharacter. Vehicle 2 gets the confirmation panel,
    /// 3 the completion panel, and 4 to 7 completion panel 2 with a level-requirement message.
    /// Vehicle 1 and any other value do nothing.
    /// </summary>
    public void unlockCharacter()
    {
        switch(currentCharacter)
        {
            case 2:toggleConfirmationPanel(true);
                break;
            case 3:toggleCompletionPanel(true);
                break;
            // The required level rises by 5 per vehicle, from 10 for vehicle 4 to 25 for vehicle
            // 7.
            case 4:toggleCompletionPanel2(true,"Complete Level 10 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
                break;
            case 5:toggleCompletionPanel2(true, "Complete Level 15 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
                break;
            case 6:toggleCompletionPanel2(true, "Complete Level 20 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
                break;
            case 7:toggleCompletionPanel2(true, "Complete Level 25 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
                break;

        }
    }
    /// <summary>
    /// The lock image and the panel swap places. Opening the panel hides lockImg, and closing it
    /// shows lockImg again whatever the vehicle's flag says.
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
    /// <summary>
    /// Same lock-image swap as toggleConfirmationPanel, applied to completionPanel.
    /// </summary>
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
    /// <summary>
    /// Same lock-image swap, applied to storePanel.
    /// </summary>
    public void toggleStorePanel(bool val)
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
    /// Close-only counterpart of toggleCompletionPanel2 that needs no text; onSuccess uses it.
    /// </summary>
    public void hideCompletionPanel2()
    {
        lockImg.SetActive(true);
        completionPanel2.SetActive(false);

    }
    /// <summary>
    /// The text is set before the panel is activated, so the panel is never shown with the previous
    /// message.
    /// </summary>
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
    /// Stores the displayed vehicle index in GameConstants.activeCharacter before the load, because
    /// this component is destroyed with the scene. Application.LoadLevel loads by scene name.
    /// </summary>
    public void toLevelSelection()
    {
        GameConstants.activeCharacter = currentCharacter;
        btnSound.Play();
        Application.LoadLevel("LevelSelection");
    }
    /// <summary>
    /// Re-initialises the AdMob interstitial before returning to MainMenu.
    /// </summary>
    public void toMainMenu()
    {
        btnSound.Play();
        TsAdsManager.InitializeAdmobInterstitial();
        Application.LoadLevel("MainMenu");
    }
    /// <summary>
    /// Adds one to currentCharacter and wraps past characters.Length back to 1; with 7 models, 7
    /// becomes 8 and then 1. Each numbered case hides every model, shows characters[n - 1], and
    /// sets lockImg, selectBtn and unlockBtn from that vehicle's flag.
    /// </summary>
    public void nextCar()
    {
        btnSound.Play();
        currentCharacter++;
        // Uses > rather than >= because indices are 1-based, so characters.Length itself is a
        // valid vehicle.
        if (currentCharacter > characters.Length)
        {
            currentCharacter = 1;
        }
        switch (currentCharacter)
        {
            // Vehicle 1 has no flag and is always shown unlocked.
            case 1:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);
                break;
            // Vehicle n (2 to 7) reads flag car(n - 1). GetInt returns 0 for a missing key, so
            // each of these vehicles starts locked.
            case 2:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 3:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }

                break;
            case 4:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car3) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 5:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car4) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 6:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car5) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }

                break;
            case 7:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car6) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            // Reached only for an index outside 1 to 7, for example 8 when characters holds eight
            // or more models. It shows the first model, hides the second and third, leaves any
            // others unchanged, and shows the vehicle as unlocked.
            default:
                Debug.Log("next def");
                characters[0].SetActive(true);
                characters[1].SetActive(false);
                characters[2].SetActive(false);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);
                break;
        }

    }
    /// <summary>
    /// Mirror of nextCar: subtracts one and wraps 0 to characters.Length, so with seven models 1
    /// becomes 0 and then 7. The case bodies match nextCar case for case.
    /// </summary>
    public void prevCar()
    {
        btnSound.Play();
        currentCharacter--;
        // Only exactly 0 wraps around.
        if (currentCharacter == 0)
        {
            currentCharacter = characters.Length;
        }
        switch (currentCharacter)
        {
            case 1:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);
                break;
            case 2:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 3:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }

                break;
            case 4:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car3) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 5:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car4) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            case 6:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car5) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }

                break;
            case 7:
                for (int x = 0; x < characters.Length; x++)
                {
                    characters[x].SetActive(false);
                }
                characters[currentCharacter - 1].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car6) == 1)
                {
                    lockImg.SetActive(false);
                    selectBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                    selectBtn.SetActive(false);
                    unlockBtn.SetActive(true);
                }
                break;
            // Same fallback as the default case in nextCar.
            default:
                Debug.Log("prev def");
                characters[0].SetActive(true);
                characters[1].SetActive(false);
                characters[2].SetActive(false);
                lockImg.SetActive(false);
                selectBtn.SetActive(true);
                unlockBtn.SetActive(false);
                break;
        }

    }

    /// <summary>
    /// Handles a successful purchase, switching on the Sdkbox Product's id. Every known branch
    /// saves its grants to PlayerPrefs and closes all four unlock panels. The test id and the
    /// unlock-all id grant everything: remove-ads, all six vehicle flags and 60 unlocked levels. An
    /// unknown id falls to default, which grants remove-ads only.
    /// </summary>
    public void onSuccess(Product product)
    {
        Debug.Log("onSuccess: " + product.name);
        switch(product.id)
        {
            case "android.test.purchased":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.SetInt(GameConstants.car4, 1);
                PlayerPrefs.SetInt(GameConstants.car5, 1);
                PlayerPrefs.SetInt(GameConstants.car6, 1);
                // Closing each panel through its toggle shows lockImg again, so the lines that
                // follow hide it once more.
                toggleConfirmationPanel(false);
                toggleCompletionPanel(false);
                hideCompletionPanel2();
                toggleStorePanel(false);
                lockImg.SetActive(false);
                unlockBtn.SetActive(false);
                selectBtn.SetActive(true);
                // Sets unlockedLevels to 60, replacing any stored value rather than adding to it.
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);
                PlayerPrefs.Save();
                // Hides the AdMob display once remove-ads has been granted.
                TsAdsManager.HideAdmob();
                Analytics.LogEvent("InAppPurchase", "testPurchased", 1);
                break;
            // Grants remove-ads only; the vehicle flags and the unlocked-level count stay as they
            // were.
            case "calvavex.ecp.removeads":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                toggleConfirmationPanel(false);
                toggleCompletionPanel(false);
                hideCompletionPanel2();
                toggleStorePanel(false);
                Debug.Log("removeAd Complete: ");
                Analytics.LogEvent("InAppPurchase", "removeAds", 1);
                break;
            // Sets all six vehicle flags but changes neither the level count nor remove-ads.
            case "calvavex.ecp.unlockselection":
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.SetInt(GameConstants.car4, 1);
                PlayerPrefs.SetInt(GameConstants.car5, 1);
                PlayerPrefs.SetInt(GameConstants.car6, 1);
                PlayerPrefs.Save();
                toggleConfirmationPanel(false);
                toggleCompletionPanel(false);
                hideCompletionPanel2();
                toggleStorePanel(false);
                // Shows the current vehicle as unlocked straight away, without calling nextCar or
                // prevCar.
                lockImg.SetActive(false);
                unlockBtn.SetActive(false);
                selectBtn.SetActive(true);

                Debug.Log("unlock Slection Complete: ");
                Analytics.LogEvent("InAppPurchase", "UnlockSelection", 1);
                break;
            // Sets the level count only; the vehicle flags and remove-ads are unchanged.
            case "calvavex.ecp.unlocklevels":
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);
                PlayerPrefs.Save();
                toggleConfirmationPanel(false);
                toggleCompletionPanel(false);
                hideCompletionPanel2();
                toggleStorePanel(false);

                Debug.Log("unlock levels Complete: ");
                Analytics.LogEvent("InAppPurchase", "unlockLevels", 1);
                break;
            // Grants the same as the test id, but under its own analytics event name.
            case "calvavex.ecp.unlockall":
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.SetInt(GameConstants.car4, 1);
                PlayerPrefs.SetInt(GameConstants.car5, 1);
                PlayerPrefs.SetInt(GameConstants.car6, 1);
                toggleConfirmationPanel(false);
                toggleCompletionPanel(false);
                hideCompletionPanel2();
                toggleStorePanel(false);
                lockImg.SetActive(false);
                unlockBtn.SetActive(false);
                selectBtn.SetActive(true);
                PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);
                PlayerPrefs.Save();
                TsAdsManager.HideAdmob();
                Debug.Log("unlock ALll Complete: ");
                Analytics.LogEvent("InAppPurchase", "unlockAll", 1);
                break;
            // An unrecognised product id still grants remove-ads.
            default:
                PlayerPrefs.SetInt(GameConstants.removeAds, 1);
                PlayerPrefs.Save();
                Debug.Log("default removeAds");
                break;
        }
    }

}
