/*
 * Each test loads the GamePlay scene with Host's Level and drives it through GamePlayManager's
 * button methods, collisions on level objects and Engine.Run. It then checks panels, time scale,
 * prefs, GameConstants and the log. Timed steps are pinned from both sides, with one check just
 * before a deadline and one a frame after, as FailsAfter does for the fail panel. GameConstants
 * values set before Level are the ones the scene starts with, and ad results come from
 * Advertisement.MakeReady and RewardBasedVideoAd.
 */
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Host
{
	static string Scene => SceneManager.GetActiveScene ().name;

	[Fact] // job 17
	public void LevelStartResetsAndAsksForAds () {
		// hitCount is set before the level loads, so the test can show that the first frame resets
		// it.
		GameConstants.activeLevel = 30;
		GameConstants.hitCount = 5;
		var gpm = Level ();
		// Awake has already run by the time Level returns: the music is at 0.3, and the next
		// button shows until the first frame hides it.
		Assert.Equal (0.3f, GameObject.FindGameObjectWithTag ("Music").GetComponent<AudioSource> ().volume);
		Assert.True (gpm.nextBtn.activeSelf);
		Engine.Run (0.02f);
		Assert.True (GameConstants.hitCount == 0 && !gpm.nextBtn.activeSelf && Advertisement.isInitialized);
		Assert.Equal (ScreenOrientation.LandscapeLeft, Screen.orientation);
		// The AdMob load is not in the first frame, but it comes within the next second.
		Assert.True (Logged ("screenName:GamePlay:30") && Logged ("Start GamePlay:Level 30") && !Logged ("AdMob LoadAd"));
		Engine.Run (1);
		Assert.True (Logged ("AdMob LoadAd"));
	}

	[Fact] // job 18
	public void BriefingShowsThenHides () {
		GameConstants.activeLevel = 5;
		var gpm = Level ();
		var dialog = gpm.dialogScript;
		var animator = dialog.GetComponent<Animator> ();
		Engine.Run (0.02f);
		// The main canvas is hidden during the briefing, and level 5 has its own briefing text.
		Assert.False (gpm.mainCanvas.activeSelf);
		Assert.Equal ("The Garbage Tunnel is Open Now, Escape Through It!", dialog.dialogText.text);
		// At 4.52 s the dialog's animator is told it is complete while the dialog stays up. By
		// 5.72 s the dialog is hidden and the canvas is back.
		Engine.Run (4.5f);
		Assert.True (animator.GetBool ("complete") && dialog.gameObject.activeSelf);
		Engine.Run (1.2f);
		Assert.True (!dialog.gameObject.activeSelf && gpm.mainCanvas.activeSelf);
		// scaleUp reopens the dialog with new text and clears the complete flag, and this time the
		// dialog closes within 4.7 s.
		dialog.scaleUp ("Park the car");
		Assert.True (dialog.gameObject.activeSelf && !gpm.mainCanvas.activeSelf && !animator.GetBool ("complete"));
		Assert.Equal ("Park the car", dialog.dialogText.text);
		Engine.Run (4.7f);
		Assert.True (!dialog.gameObject.activeSelf && gpm.mainCanvas.activeSelf);
	}

	[Fact] // job 19
	public void PauseAndResume () {
		var gpm = Level ();
		Engine.Run (0.02f);
		gpm.pauseGame ();
		// Pausing stops time, shows the pause panel and turns the audio listener off.
		Assert.True (Time.timeScale == 0 && gpm.pausePanel.activeSelf && GameConstants.pauseCheck && !gpm.listener.enabled);
		gpm.resumeGame ();
		Assert.True (Time.timeScale == 1 && !gpm.pausePanel.activeSelf && gpm.listener.enabled);
		// pauseCheck outlives the resume: it is still set 0.38 s later and is clear by 0.4 s.
		Engine.Run (0.38f);
		Assert.True (GameConstants.pauseCheck);
		Engine.Run (0.02f);
		Assert.False (GameConstants.pauseCheck);
	}

	[Fact] // job 20
	public void DrivingButtons () {
		var gpm = Level ();
		Engine.Run (0.02f);
		// toggleReverse shows drive and race at once, but one frame later the reverse and brake
		// set shows again.
		gpm.toggleReverse ();
		Assert.True (gpm.driveBtn.activeSelf && gpm.raceBtn.activeSelf && !gpm.reverseBtn.activeSelf);
		Engine.Run (0.02f);
		Assert.True (gpm.reverseBtn.activeSelf && gpm.brakeBtn.activeSelf && !gpm.driveBtn.activeSelf && !gpm.raceBtn.activeSelf);
		var image = gpm.changeControlsBtn.GetComponent<Image> ();
		Assert.True (gpm.steeringBtn != null && gpm.ButtonBtn != null && gpm.steeringBtn != gpm.ButtonBtn);
		// changeControls alternates. The first call turns the steering wheel off and shows the
		// steering sprite, and the second turns it back on with the button sprite.
		gpm.changeControls ();
		Assert.True (!RCC_Settings.Instance.useSteeringWheelForSteering && image.sprite == gpm.steeringBtn);
		gpm.changeControls ();
		Assert.True (RCC_Settings.Instance.useSteeringWheelForSteering && image.sprite == gpm.ButtonBtn);
		gpm.player.transform.position = new Vector3 (1, 2, 3);
		gpm.player.transform.rotation = Quaternion.Euler (30, 90, 10);
		// resetCar lifts the car 3 units and keeps only its yaw, so (1, 2, 3) with angles (30, 90,
		// 10) becomes (1, 5, 3) with (0, 90, 0).
		gpm.resetCar ();
		Assert.Equal (new Vector3 (1, 5, 3), gpm.player.transform.position);
		var angles = gpm.player.transform.eulerAngles;
		Assert.Equal ((0, 90, 0), (System.Math.Round (angles.x, 2), System.Math.Round (angles.y, 2), System.Math.Round (angles.z, 2)));
	}

	[Fact] // job 21
	public void CarPartBreaksOffAndHitsFailTheLevel () {
		var gpm = Level ();
		var part = Object.FindObjectOfType<DestructibleParts> ();
		var pole = GameObject.FindGameObjectWithTag ("pole");
		Engine.Run (0.02f);
		// Two pole collisions leave the part attached. The third breaks it off and lets physics
		// move it, but counts no hit.
		part.OnCollisionEnter (new Collision (pole));
		part.OnCollisionEnter (new Collision (pole));
		Assert.Same (gpm.player.transform, part.transform.parent);
		part.OnCollisionEnter (new Collision (pole));
		Assert.True (part.transform.parent == null && !part.GetComponent<Rigidbody> ().isKinematic && GameConstants.hitCount == 0);
		part.transform.parent = gpm.player.transform;
		// hitCount is checked before each trigger, so only the third pole trigger counts a hit:
		// hitCount ends at 1 and parkingCount at 100.
		for (int i = 0; i < 3; i++) {
			Assert.Equal (0, GameConstants.hitCount);
			part.OnTriggerEnter (pole.GetComponent<Collider> ());
		}
		Assert.Equal ((1, 100), (GameConstants.hitCount, GameConstants.parkingCount));
		Assert.True (part.transform.parent == null && !part.GetComponent<MeshCollider> ().isTrigger);
		// A damage text is spawned under damageTxtPOS, and it is removed within 5 s.
		Assert.True (gpm.damageTxtPOS.transform.childCount == 1 && gpm.damageTxtPOS.transform.GetChild (0).gameObject.activeInHierarchy);
		Engine.Run (5);
		Assert.Equal (0, gpm.damageTxtPOS.transform.childCount);
		// Raising hitCount to 7 makes the level fail exactly 3.02 s later, not a frame sooner.
		GameConstants.hitCount = 7;
		FailsAfter (gpm, 3.02f);
	}

	[Fact] // job 22
	public void CrashFreezesFlashesAndFails () {
		var gpm = Level ();
		var obstacle = Make<Obstacles> ("obstacle");
		obstacle.gpm = gpm;
		// With isAnimator set, the crash below stops the obstacle's animator (speed 0), and
		// materialToRender is the material flashed on the obstacle.
		obstacle.isAnimator = true;
		obstacle.materialToRender = new Material ();
		// own is the obstacle's own material, so the test can see the flash end when it returns.
		var own = obstacle.gameObject.AddComponent<MeshRenderer> ().material = new Material ();
		var animator = obstacle.gameObject.AddComponent<Animator> ();
		Engine.Run (0.02f);
		obstacle.OnTriggerEnter (gpm.player.GetComponent<Collider> ());
		var renderer = obstacle.GetComponent<MeshRenderer> ();
		// The crash makes the player kinematic and plays the crash sound. After 0.5 s the
		// obstacle's own material is back, and the fail follows 2.5 s after that.
		Assert.True (gpm.player.GetComponent<Rigidbody> ().isKinematic && gpm.crashSound.isPlaying && animator.speed == 0);
		Assert.Same (obstacle.materialToRender, renderer.material);
		Engine.Run (0.5f);
		Assert.Same (own, renderer.material);
		FailsAfter (gpm, 2.5f);
	}

	[Fact] // job 23
	public void LevelFailed () {
		GameConstants.activeLevel = 4;
		var gpm = Level ();
		Engine.Run (0.02f);
		gpm.GameOver ();
		// A fail stops time, turns off the listener, shows a Unity ad and logs the failed level's
		// number.
		Assert.True (gpm.levelFailPanel.activeSelf && Time.timeScale == 0 && !gpm.listener.enabled);
		Assert.True (Logged ("ShowUnityAd") && Logged ("Fail GamePlay:Level 4"));
		// The confirm panel and the fail panel swap places in both directions.
		gpm.toggleConfirmPanel (true);
		Assert.True (gpm.confirmPanel.activeSelf && !gpm.levelFailPanel.activeSelf);
		gpm.toggleConfirmPanel (false);
		Assert.True (!gpm.confirmPanel.activeSelf && gpm.levelFailPanel.activeSelf);
	}

	[Fact] // job 24
	public void ReachTheEnd () {
		var gpm = Level ();
		Engine.Run (0.02f);
		// Reaching the End-tagged obstacle freezes the player, switches to the final camera and
		// hides the canvas. Completion comes exactly 3 s later, not at 2.98 s.
		GameObject.FindGameObjectWithTag ("End").GetComponent<Obstacles> ().OnTriggerEnter (gpm.player.GetComponent<Collider> ());
		Assert.True (gpm.player.GetComponent<Rigidbody> ().isKinematic && gpm.finalCam.activeSelf && !gpm.mainCanvas.activeSelf);
		Engine.Run (2.98f);
		Assert.False (GameConstants.isLevelComplete);
		Engine.Run (0.02f);
		Assert.True (GameConstants.isLevelComplete && gpm.mainCanvas.activeSelf && gpm.levelCompletePanel.activeSelf);
	}

	[Fact] // job 25
	public void LevelComplete () {
		GameConstants.activeLevel = 10;
		PlayerPrefs.SetInt (GameConstants.currency, 50);
		var gpm = Level ();
		Engine.Run (0.02f);
		// The parkingCount set just before LevelComplete is the deduction. 800 points are rewarded
		// after 200 are taken off, and the 50 already held becomes 850.
		GameConstants.parkingCount = 200;
		gpm.LevelComplete ();
		Assert.Contains ("Points Deducted: \t\t\t\t\t 200\n\nTotal Points Rewarded: \t\t 800", gpm.completionText.text);
		// Level 10 is done, so level 11 is both unlocked and made active.
		Assert.Equal ((850, 11, 11), (PlayerPrefs.GetInt (GameConstants.currency), PlayerPrefs.GetInt (GameConstants.unlockedLevels), GameConstants.activeLevel));
		Assert.True (Logged ("Complete GamePlay:Level 10") && Logged ("ShowChartboost"));
		// Finishing level 10 also unlocks car1 and shows the unlock panel along with the complete
		// panel.
		Assert.True (PlayerPrefs.GetInt (GameConstants.car1) == 1 && gpm.unlockPanel.activeSelf && gpm.levelCompletePanel.activeSelf);
		Assert.True (Time.timeScale == 0 && !gpm.listener.enabled);
	}

	[Fact] // job 26
	public void AfterALevel () {
		var gpm = Level ();
		Engine.Run (0.02f);
		gpm.LevelComplete ();
		// Hiding the complete panel restarts the time that LevelComplete stopped.
		gpm.toggleComplatePanel (false);
		Assert.True (!gpm.levelCompletePanel.activeSelf && Time.timeScale == 1);
		gpm.toggleUnlockPanel (true);
		gpm.toggleUnlockPanel2 (true);
		Assert.True (gpm.unlockPanel.activeSelf && gpm.unlockPanel2.activeSelf);
		gpm.toggleUnlockPanel2 (false);
		Assert.False (gpm.unlockPanel2.activeSelf);
		// Time is stopped by hand so the test can show that restartGame starts it again.
		Time.timeScale = 0;
		gpm.restartGame ();
		Assert.True (GameConstants.activeLevel == 1 && Scene == "GamePlay" && Time.timeScale == 1 && gpm.loading.activeSelf);
		gpm.restartGameWithAd ();
		// GamePlay loads three times: once in Level, once in restartGame and once in
		// restartGameWithAd.
		Assert.Equal (3, Count ("Loading scene GamePlay"));
		// Each exit is called in turn on the same manager. ShowAdmobInterstitial is counted over
		// the whole test, three times in all.
		foreach (var (leave, scene) in new (System.Action, string)[] { (gpm.toMainMenuWithAd, "MainMenu"),
			(gpm.gotoLevelSelection, "LevelSelection"), (gpm.toMainMenu, "MainMenu"), (gpm.toVehicleSelection, "CharacterSelection") }) {
			leave ();
			Assert.Equal (scene, Scene);
		}
		Assert.Equal (3, Count ("ShowAdmobInterstitial"));
	}

	[Fact] // job 27
	public void RateTheGame () {
		var gpm = Level ();
		gpm.rateUsPanel.SetActive (true);
		gpm.RateUs ();
		// RateUs opens the rating link, records that the player rated and closes the panel.
		Assert.True (Logged ("OpenURL: " + GameConstants.rateUsLink) && PlayerPrefs.GetInt (GameConstants.rateUs) == 1);
		Assert.False (gpm.rateUsPanel.activeSelf);
	}

	[Fact] // job 28
	public void SkipALevelByVideo () {
		var gpm = Level ();
		var video = Object.FindObjectOfType<RewardedVideo> ();
		Engine.Run (0.02f);
		// With an AdMob video requested and available, the skip goes through AdMob: the level
		// moves on by one and LevelSelection loads.
		RewardBasedVideoAd.Instance.adAvailable = true;
		video.RequestRewardBasedVideo ();
		gpm.showAdmobRewardedVideo ();
		Assert.True (GameConstants.activeLevel == 2 && Scene == "LevelSelection" && Logged ("AdMobSkipLevel"));
		// In the fresh level no AdMob video is ready, so showAdmobRewardedVideo falls back to
		// Unity ads. That path shows one text when no ad is ready and another when the ad is
		// skipped or fails.
		gpm = Level ();
		Engine.Run (0.02f);
		gpm.showAdmobRewardedVideo ();
		Assert.Equal ("No Reward At the Moment", gpm.rewardText.text);
		foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			Advertisement.MakeReady (result);
			gpm.showAdmobRewardedVideo ();
			Assert.Equal ("No Reward At the Moment Or No Internet!", gpm.rewardText.text);
		}
		// A finished Unity ad also skips a level, here from 2 to 3.
		Advertisement.MakeReady (ShowResult.Finished);
		gpm.showAdmobRewardedVideo ();
		Assert.True (GameConstants.activeLevel == 3 && Scene == "LevelSelection" && Logged ("UnitySkipLevel"));
	}

	[Fact] // job 29
	public void FadeOutAndBackIn () {
		var gpm = Level ();
		// fadeIn fades fully out over 1.5 s, then fades back in 2 s after the call, not a frame
		// sooner.
		gpm.fadeIn (1.5f);
		Assert.True (iTween.cameraFade && iTween.fadeAmount == 1 && iTween.fadeTime == 1.5f);
		Engine.Run (1.98f);
		Assert.Equal (1, iTween.fadeAmount);
		Engine.Run (0.02f);
		Assert.Equal (0, iTween.fadeAmount);
	}

	[Fact] // job 30
	public void PlayTimeLoggedAndPrefsSavedOnQuit () {
		var gpm = Level ();
		// A large timeLeft keeps the timer from ending the level during the 65 s run.
		gpm.time.timeLeft = 1000;
		Engine.Run (65);
		PlayerPrefs.SetInt (GameConstants.currency, 77);
		Application.Quit ();
		// 65 s is 1.0833 minutes, logged to two places as 1.08, and Quit has saved the prefs to
		// the file.
		Assert.True (Logged ("GamePlay:MinutesPlayed:GreaterThanOne:1.08"));
		Assert.Contains ("currency=77", File.ReadAllText ("PlayerPrefs.txt"));
	}
}
