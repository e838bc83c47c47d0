/*
 * Plays one session of the game with no Unity player. It prints the saved PlayerPrefs progress and
 * builds the main menu through Scenes. It then plays frames with Engine.Run, so Start, the update
 * methods and any Invoke calls can run, and calls the scripts' methods in place of the player's
 * taps. After each call that leaves a scene, Scenes builds the next scene's objects, because no
 * scene file is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game with this program in Unity's place: it builds each scene as it loads, runs the
/// frames and does what the player does, printing a line for each step among the scripts' own.
/// </summary>
public static class Program {

	static void Step (string text) {
		System.Console.WriteLine ("== " + text);
	}

	static string Progress () {
		return "currency " + PlayerPrefs.GetInt (GameConstants.currency) + ", unlocked levels " + PlayerPrefs.GetInt (GameConstants.unlockedLevels);
	}

	public static int Main () {
		Step ("Saved progress: " + Progress ());

		Step ("Scene MainMenu");
		var menu = Scenes.MainMenu ();
		// Fifty frames of 0.02 s, so the menu's scripts get Start and their updates before their
		// fields are read.
		Engine.Run (1.0f);
		Step ("Currency shown: " + menu.playerCurrency.text + "; car " + menu.currentCharacter + " price: '" + menu.priceTxt.text + "'");

		Step ("Accept the privacy policy");
		Object.FindObjectOfType<PrivacyPolicy> ().acceptPolicy ();
		Step ("Next car");
		menu.nextCar ();
		Step ("Car " + menu.currentCharacter + " price: '" + menu.priceTxt.text + "'");
		Step ("Unlock it");
		menu.unlockCharacter ();
		Step ("Completion panel shown: " + menu.completionPanel.activeSelf);
		Step ("Previous car");
		menu.prevCar ();
		Step ("To mode selection");
		menu.toModeSelection ();

		Step ("Scene " + SceneManager.GetActiveScene ().name);
		var mode = Scenes.ModeSelection ();
		Engine.Run (0.1f);
		Step ("To gameplay");
		mode.toGamePlay ();

		Step ("Scene " + SceneManager.GetActiveScene ().name);
		var gpm = Scenes.GamePlay ();
		Engine.Run (0.1f);
		Step ("Briefing: " + gpm.dialogScript.dialogText.text);
		Engine.Run (6.0f);
		Step ("Briefing closed, canvas shown: " + gpm.mainCanvas.activeSelf);

		var part = Object.FindObjectOfType<DestructibleParts> ();
		var pole = GameObject.FindGameObjectWithTag ("pole").GetComponent<Collider> ();
		// The stubs run no physics, so each hit is made by calling the part's OnTriggerEnter
		// directly with the pole's Collider.
		for (int i = 1; i <= 3; i++) {
			Step ("The car part meets the pole, time " + i);
			part.OnTriggerEnter (pole);
		}
		Step ("Hits " + GameConstants.hitCount + ", points deducted " + GameConstants.parkingCount);
		Engine.Run (1.0f);

		Step ("The player reaches the End");
		// The Collider handed over is the one Scenes.Body put on the player, standing in for the
		// player driving into the End.
		GameObject.FindGameObjectWithTag ("End").GetComponent<Obstacles> ().OnTriggerEnter (gpm.player.GetComponent<Collider> ());
		Engine.Run (3.0f);
		Step ("Level complete: " + GameConstants.isLevelComplete);
		Step (gpm.completionText.text);
		Step ("Progress: " + Progress ());

		Step ("Quit");
		Application.Quit ();
		return 0;
	}
}
