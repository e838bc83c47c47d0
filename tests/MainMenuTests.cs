/*
 * Drives the main menu and mode selection scenes through their public handlers, then checks
 * PlayerPrefs keys, GameConstants statics, which panels are active and which platform calls were
 * logged. Each test gets a controller from Scenes and often calls Engine.Run so start-up code has
 * executed. It then calls button handlers directly and asserts on the results. Later steps inside
 * a test often read state that earlier steps wrote, so the order of calls matters. Logged and
 * DeliverEach come from the Host base class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests : Host
{
	/// <summary>
	/// Name of the active scene, read after each navigation call to confirm which scene was loaded.
	/// </summary>
	static string Scene => SceneManager.GetActiveScene ().name;

	[Fact] // job 1
	public void MenuOpensOnFirstLaunch () {
		// The remove-ads flag is stored before the menu exists. The button is still active right
		// after creation and is only hidden once Engine.Run lets start-up code read the flag.
		PlayerPrefs.SetInt (GameConstants.removeAds, 1);
		var menu = Scenes.MainMenu ();
		Assert.True (menu.removeAdsBtn.activeSelf);
		Engine.Run (0.04f);
		// A first launch seeds one unlocked level and a currency of 0. The -1 default tells an
		// unset key apart from a stored zero.
		Assert.Equal (1, PlayerPrefs.GetInt (GameConstants.unlockedLevels));
		Assert.Equal (0, PlayerPrefs.GetInt (GameConstants.currency, -1));
		Assert.False (menu.removeAdsBtn.activeSelf);
		Assert.True (menu.cars[0].activeSelf);
		// Currency changed outside the menu must reach the label after another short run, so the
		// label is refreshed over time and not only at start.
		PlayerPrefs.SetInt (GameConstants.currency, 500);
		Engine.Run (0.02f);
		Assert.Equal ("500", menu.playerCurrency.text);
	}

	[Fact] // job 2
	public void BrowseCarsWrapsAndShowsLocksAndPrices () {
		var menu = Scenes.MainMenu ();
		Engine.Run (0.02f);
		var prices = new List<string> ();
		// Starting from car 0, four nextCar steps visit cars 1 to 4. All of them are locked on a
		// fresh save, and the loop collects the price shown for each.
		for (int i = 0; i < 4; i++) {
			menu.nextCar ();
			prices.Add (menu.priceTxt.text);
			Assert.True (menu.lockImg.activeSelf && menu.unlockBtn.activeSelf && !menu.selectBtn.activeSelf);
		}
		Assert.Equal (new[] { "Price is: 25000", "Price is: 50000", "Price is: 75000", "Price is: 100000" }, prices);
		// A fifth step goes past car 4 and currentCharacter then reads 1. One prevCar from there
		// shows car 4 with car 0 hidden, so browsing wraps in both directions.
		menu.nextCar ();
		Assert.Equal (1, menu.currentCharacter);
		menu.prevCar ();
		Assert.True (menu.cars[4].activeSelf && !menu.cars[0].activeSelf);
		// Marking car3 as owned makes the next prevCar, which lands on car 3, show an empty price,
		// no lock and the select button.
		PlayerPrefs.SetInt (GameConstants.car3, 1);
		menu.prevCar ();
		Assert.Equal ("", menu.priceTxt.text);
		Assert.True (!menu.lockImg.activeSelf && menu.selectBtn.activeSelf);
	}

	[Fact] // job 3
	public void BuyCarWithCoins () {
		var menu = Scenes.MainMenu ();
		Engine.Run (0.02f);
		// Car 1 costs 25000. With the fresh balance the unlock opens completionPanel instead of
		// buying; with 30000 it succeeds and leaves 5000.
		menu.nextCar ();
		menu.unlockCharacter ();
		Assert.True (menu.completionPanel.activeSelf);
		PlayerPrefs.SetInt (GameConstants.currency, 30000);
		menu.unlockCharacter ();
		Assert.Equal ((1, 5000), (PlayerPrefs.GetInt (GameConstants.car1), PlayerPrefs.GetInt (GameConstants.currency)));
		Assert.True (menu.selectBtn.activeSelf && !menu.unlockBtn.activeSelf);
		// Car 2 is refused through completionPanel2 with a text starting "Complete Level 20", not
		// through the coin panel used for car 1.
		menu.nextCar ();
		menu.unlockCharacter ();
		Assert.True (menu.completionPanel2.activeSelf);
		Assert.StartsWith ("Complete Level 20", menu.completionText.text);
	}

	[Fact] // job 4
	public void MenuPanelsToggle () {
		var menu = Scenes.MainMenu ();
		// Each pair couples a toggle with its panel. The fourth wraps toggleCompletionPanel2 in a
		// lambda because that method also takes a message. Showing any panel hides lockImg, and
		// hiding the panel restores it.
		foreach (var (toggle, panel) in new (System.Action<bool>, GameObject)[] { (menu.toggleConfirmationPanel, menu.confirmationPanel),
			(menu.toggleCompletionPanel, menu.completionPanel), (menu.toggleStorePanel, menu.storePanel),
			(shown => menu.toggleCompletionPanel2 (shown, "All cars?"), menu.completionPanel2) }) {
			toggle (true);
			Assert.True (panel.activeSelf && !menu.lockImg.activeSelf);
			toggle (false);
			Assert.True (!panel.activeSelf && menu.lockImg.activeSelf);
		}
		menu.toggleCompletionPanel2 (true, "All cars?");
		Assert.Equal ("All cars?", menu.completionText.text);
		// hideCompletionPanel2 must leave the same state as toggleCompletionPanel2(false): panel
		// off and lock image back.
		menu.hideCompletionPanel2 ();
		Assert.True (!menu.completionPanel2.activeSelf && menu.lockImg.activeSelf);
	}

	[Fact] // job 5
	public void LeaveMenuLoadsScenesWithSound () {
		var menu = Scenes.MainMenu ();
		Engine.Run (0.02f);
		// This single step to the next car is what the final check of activeCharacter equal to 2
		// is measured against.
		menu.nextCar ();
		foreach (var (leave, scene) in new (System.Action, string)[] { (menu.toCharacterSelection, "CharacterSelection"),
			(menu.toLevelSelection, "LevelSelection"), (menu.toVehicleSelection, "VehicleSelection"), (menu.toModeSelection, "ModeSelection") }) {
			// The sound flag is cleared before each call, so the check proves that this particular
			// button played it.
			menu.btnSound.isPlaying = false;
			leave ();
			Assert.True (scene == Scene && menu.btnSound.isPlaying);
		}
		// After the four loads the loading overlay is on and a ShowAdmobInterstitial entry was
		// logged.
		Assert.True (menu.loading.activeSelf && Logged ("ShowAdmobInterstitial"));
		Assert.Equal (2, GameConstants.activeCharacter);
	}

	[Fact] // job 6
	public void StoreLinksOpen () {
		var menu = Scenes.MainMenu ();
		// Each store button must log an OpenURL entry carrying its matching GameConstants link.
		menu.RateUs ();
		menu.Marketing ();
		menu.MoreApps ();
		foreach (var link in new[] { GameConstants.rateUsLink, GameConstants.marketingLink, GameConstants.moreAppsLink })
			Assert.True (Logged ("OpenURL: " + link));
	}

	[Fact] // job 7
	public void EscapeShowsExitPanelOnceAccepted () {
		var menu = Scenes.MainMenu ();
		// Escape is ignored until the privacy policy is accepted. After acceptPolicy the same key
		// opens the exit panel and logs ShowChartboost.
		Input.keysUp.Add (KeyCode.Escape);
		Engine.Run (0.02f);
		Assert.False (menu.exitPanel.activeSelf);
		Object.FindObjectOfType<PrivacyPolicy> ().acceptPolicy ();
		Input.keysUp.Add (KeyCode.Escape);
		Engine.Run (0.02f);
		Assert.True (menu.exitPanel.activeSelf && Logged ("ShowChartboost"));
		// NoResumePlay only closes the exit panel, while YesExit must produce an application quit
		// log.
		menu.NoResumePlay ();
		Assert.False (menu.exitPanel.activeSelf);
		menu.YesExit ();
		Assert.True (Logged ("Application quit"));
	}

	[Fact] // job 8
	public void PurchaseDeliveredToMenu () {
		// DeliverEach gets a product-id prefix and a function that returns the onSuccess handler
		// of a newly created menu.
		DeliverEach ("calvavex.dcp.", () => Scenes.MainMenu ().onSuccess);
		var menu = Scenes.MainMenu ();
		Assert.True (menu.removeAdsBtn.activeSelf);
		// Delivering the unlock-all product must hide the remove-ads button, log HideAdmob and
		// record the purchase.
		menu.onSuccess (new Sdkbox.Product { id = "calvavex.dcp.unlockall" });
		Assert.False (menu.removeAdsBtn.activeSelf);
		Assert.True (Logged ("HideAdmob") && Logged ("InAppPurchase:unlockAll:1"));
	}

	/// <summary>
	/// Loads MainMenu, builds its controller and runs briefly so start-up code executes, then
	/// returns the scene's PrivacyPolicy. Each call counts as one visit.
	/// </summary>
	PrivacyPolicy Visit () {
		SceneManager.LoadScene ("MainMenu");
		Scenes.MainMenu ();
		Engine.Run (0.02f);
		return Object.FindObjectOfType<PrivacyPolicy> ();
	}

	[Fact] // job 9
	public void PrivacyPolicyAskedOnEveryThirdVisit () {
		var shown = new List<bool> ();
		// With the policy not yet accepted, six visits show the panel on visits 3 and 6 only.
		for (int visit = 1; visit <= 6; visit++)
			shown.Add (Visit ().privacyPanel.activeSelf);
		Assert.Equal (new[] { false, false, true, false, false, true }, shown);
		var policy = Visit ();
		policy.visitWebsite ();
		Assert.True (Logged ("OpenURL: https://example.com/privacy-policy"));
		// declinePolicy only hides the panel. acceptPolicy sets policyPanelOn and stores privacy
		// as 1, after which three more visits never show it.
		policy.declinePolicy ();
		Assert.False (policy.privacyPanel.activeSelf);
		policy.acceptPolicy ();
		Assert.True (GameConstants.policyPanelOn && PlayerPrefs.GetInt (GameConstants.privacy) == 1);
		Assert.DoesNotContain (true, new[] { Visit (), Visit (), Visit () }.Select (p => p.privacyPanel.activeSelf));
	}

	[Fact] // job 10
	public void FirstMusicStaysAcrossLoads () {
		Scenes.MainMenu ();
		// Unity's object-to-bool conversion is false for a destroyed object. The first controller
		// therefore survives the load, while a second one destroys its own GameObject and leaves
		// Instance unchanged.
		var first = BgSoundController.Instance;
		SceneManager.LoadScene ("ModeSelection");
		Assert.True (first.gameObject);
		var later = new GameObject ("Music").AddComponent<BgSoundController> ();
		Assert.False (later.gameObject);
		Assert.Same (first, BgSoundController.Instance);
	}

	[Fact] // job 16
	public void ModeSelectionSetsModeAndLoads () {
		// Orientation is reset to 0 so the landscape check shows ModeSelection setting it during
		// the short run.
		Screen.orientation = 0;
		var mode = Scenes.ModeSelection ();
		Engine.Run (0.02f);
		Assert.Equal (ScreenOrientation.Landscape, Screen.orientation);
		// Level selection sets activeMode to 1 and gameplay sets it to 2. The menu button is
		// expected to leave 2 in place.
		foreach (var (go, scene, modeNumber) in new (System.Action, string, int)[] { (mode.toLevelSelection, "LevelSelection", 1),
			(mode.toGamePlay, "GamePlay", 2), (mode.toMainMenu, "MainMenu", 2) }) {
			mode.btnSound.isPlaying = false;
			go ();
			Assert.True (scene == Scene && modeNumber == GameConstants.activeMode && mode.btnSound.isPlaying);
		}
		Assert.True (mode.loading.activeSelf);
	}
}
