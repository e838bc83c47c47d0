/*
 * Each test builds the character selection screen with Scenes.CharacterSelection, calls its button
 * methods directly and checks the active objects, texts, prefs and loaded scene. Characters are
 * numbered from 1 while the characters array starts at 0, so character n is characters[n - 1]. Ad
 * results come in through Advertisement.MakeReady and purchases through Sdkbox.Product, and Host's
 * DeliverEach runs the shared purchase checks.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class CharacterSelectionTests : Host
{
	[Fact] // job 11
	public void BrowseCharactersLockedByCars () {
		var selection = Scenes.CharacterSelection ();
		Engine.Run (0.02f);
		// Setting car6 after the first frame is enough, because prevCar reads it when it shows the
		// character. Wrapping back from character 1 to 7 therefore finds character 7 unlocked.
		PlayerPrefs.SetInt (GameConstants.car6, 1);
		selection.prevCar ();
		Assert.Equal (7, selection.currentCharacter);
		Assert.True (selection.characters[6].activeSelf && !selection.characters[0].activeSelf && !selection.lockImg.activeSelf);
		// Two steps forward from 7 wrap through 1 to 2. Character 2 stays locked while car1 is
		// unset, so the unlock button shows instead of select.
		selection.nextCar ();
		selection.nextCar ();
		Assert.Equal (2, selection.currentCharacter);
		Assert.True (selection.characters[1].activeSelf && !selection.characters[6].activeSelf);
		Assert.True (selection.lockImg.activeSelf && selection.unlockBtn.activeSelf && !selection.selectBtn.activeSelf);
	}

	[Fact] // job 12
	public void UnlockCharacterOpensItsPanel () {
		var selection = Scenes.CharacterSelection ();
		selection.currentCharacter = 2;
		selection.unlockCharacter ();
		Assert.True (selection.confirmationPanel.activeSelf);
		selection.currentCharacter = 3;
		selection.unlockCharacter ();
		Assert.True (selection.completionPanel.activeSelf);
		// Characters 4 to 7 ask for levels 10, 15, 20 and 25, five levels more per character.
		foreach (var (character, level) in new[] { (4, 10), (5, 15), (6, 20), (7, 25) }) {
			selection.currentCharacter = character;
			selection.unlockCharacter ();
			Assert.StartsWith ("Complete Level " + level + " ", selection.completionText.text);
		}
		Assert.True (selection.completionPanel2.activeSelf && !selection.lockImg.activeSelf);
		// Closing the second completion panel brings the lock image back.
		selection.toggleCompletionPanel2 (false, "");
		Assert.True (!selection.completionPanel2.activeSelf && selection.lockImg.activeSelf);
		selection.toggleStorePanel (true);
		Assert.True (selection.storePanel.activeSelf);
	}

	[Fact] // job 13
	public void UnlockByRewardedAd () {
		var selection = Scenes.CharacterSelection ();
		var noReward = "No Reward At the Moment Or No Internet Available!";
		// With no ad made ready yet, the no-reward text is shown.
		selection.ShowRewardedAd ();
		Assert.Equal (noReward, selection.dialogTxt.text);
		foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			// The text is cleared on each pass, so the assertion proves that each skipped or
			// failed result writes it again.
			selection.dialogTxt.text = "";
			Advertisement.MakeReady (result);
			selection.ShowRewardedAd ();
			Assert.Equal (noReward, selection.dialogTxt.text);
		}
		Assert.Equal (0, PlayerPrefs.GetInt (GameConstants.car1));
		// Only a Finished result grants the reward: car1 is unlocked and the buttons switch to
		// select.
		Advertisement.MakeReady (ShowResult.Finished);
		selection.ShowRewardedAd ();
		Assert.Equal (1, PlayerPrefs.GetInt (GameConstants.car1));
		Assert.True (selection.selectBtn.activeSelf && !selection.unlockBtn.activeSelf && !selection.lockImg.activeSelf);
	}

	[Fact] // job 14
	public void EnterAndLeaveCharacterSelection () {
		var selection = Scenes.CharacterSelection ();
		Engine.Run (0.02f);
		Assert.True (selection.characters[0].activeSelf && Logged ("ShowAdmobInterstitial") && Advertisement.isInitialized);
		selection.nextCar ();
		// nextCar moved to character 2, and toLevelSelection stores that in activeCharacter before
		// loading the scene.
		selection.toLevelSelection ();
		Assert.Equal ((2, "LevelSelection"), (GameConstants.activeCharacter, SceneManager.GetActiveScene ().name));
		selection.toMainMenu ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact] // job 15
	public void PurchaseDeliveredToCharacterSelection () {
		DeliverEach ("calvavex.ecp.", () => Scenes.CharacterSelection ().onSuccess);
		// These ids unlock the cars, so the screen also updates: the store closes and character 2
		// shows as selectable.
		foreach (var id in new[] { "android.test.purchased", "calvavex.ecp.unlockselection", "calvavex.ecp.unlockall" }) {
			Engine.Reset ();
			var selection = Scenes.CharacterSelection ();
			Engine.Run (0.02f);
			selection.nextCar ();
			selection.toggleStorePanel (true);
			selection.onSuccess (new Sdkbox.Product { id = id });
			Assert.True (!selection.storePanel.activeSelf && !selection.unlockBtn.activeSelf && selection.selectBtn.activeSelf && !selection.lockImg.activeSelf);
		}
		Assert.True (Logged ("InAppPurchase:UnlockSelection:1"));
	}
}
