/*
 * Runs one gameplay scene. Start resets the per-level fields in GameConstants, prepares ads and
 * requests a rewarded video. Update swaps the drive and reverse buttons and schedules GameOver
 * when the hit or fail limits are reached. LevelComplete and GameOver freeze time and show their
 * panels. The restart and menu handlers set Time.timeScale back to 1 before loading a scene,
 * because the scale is global and outlives a scene load. Level progress flows through nextLevel
 * into PlayerPrefs, which also unlocks cars at levels 10 and 20.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GamePlayManager : MonoBehaviour {

	// Camera, Character and Canvas
	public GameObject player;
	public GameObject mainCam;
	public GameObject mainCanvas;

	// All Panels
	public GameObject pausePanel;
	public GameObject levelFailPanel;
	public GameObject levelCompletePanel;
	public GameObject confirmPanel;
	public GameObject rateUsPanel;
	public GameObject unlockPanel;
	public GameObject unlockPanel2;

	// Buttons
	public GameObject reverseBtn;
	public GameObject driveBtn;
	public GameObject raceBtn;
	public GameObject brakeBtn;

	// Objects & Scripts
	public LevelManager lm;
	public Timer time;
	public DialogScript dialogScript;

	//Ads
	public Text rewardText;

	// All Text and Images
	public GameObject nextBtn;
	public GameObject finalCam;
	public GameObject changeControlsBtn;
	public Sprite steeringBtn;
	public Sprite ButtonBtn;
	public GameObject damageTxt;

	// Sounds
	public AudioSource BtnSound;
	public AudioSource crashSound;
	public AudioListener listener;

	//completion text
	public Text completionText;
	public GameObject damageTxtPOS;

	public GameObject loading;
	/// <summary>
	/// Update tests the fail conditions every frame, so this flag keeps GameOver from being
	/// scheduled more than once per scene.
	/// </summary>
	private bool oneTimeCheck;
	private bool twoTimeCheck;

	private bool adCheck;
	public bool reverseCheck;

	// Control Handling
	private bool steeringCheck;
	private RewardedVideo rewardedVideo;
	public bool updateCheck = true;
	public int startCount = 1;

	// Use this for initialization
	void Start () {

		// Level Constants
		GameConstants.isLevelComplete = false;
		GameConstants.isLevelFail = false;
		GameConstants.parkingCount = 0;
		GameConstants.firstObjectiveCleared = false;
		GameConstants.secondObjectiveCleared = false;
		GameConstants.thirdObjectiveCleared = false;
		GameConstants.isAlert = false;
		GameConstants.enemyDeadCount = 0;
		GameConstants.hitCount = 0;
		GameConstants.lastEnemyCheck = false;

		if (GameConstants.activeLevel == 30) {
			nextBtn.SetActive (false);
		}
			
		rewardedVideo = FindObjectOfType<RewardedVideo>();
		// RequestRewardedVideo calls into rewardedVideo one second later, so a RewardedVideo
		// object must exist in the scene by then.
		Invoke ("RequestRewardedVideo", 1);

		// Time.timeScale Handling
		Time.timeScale = 1;

		//Ad Handling
		Advertisement.Initialize(GameConstants.UnityAndroidAdID);

		// Screen Orientation
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		Analytics.LogScreen ("GamePlay:" + GameConstants.activeLevel);
		Analytics.LogLevelStart (GameConstants.activeLevel);
	}

	public void toggleCamText() {
	}

	public void changeControls() {
		if (steeringCheck) {
			RCC_Settings.Instance.useSteeringWheelForSteering = true;
			steeringCheck = false;
			changeControlsBtn.GetComponent<Image>().sprite = ButtonBtn;
		} else {
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			steeringCheck = true;
			changeControlsBtn.GetComponent<Image>().sprite = steeringBtn;
		}
	}

	public void resetCar () {

		if (GameConstants.activeCharacter == 4) {
			// This keeps only the yaw, clearing pitch and roll, then lifts the player 3 units so a
			// tipped vehicle comes down upright.
			player.transform.rotation = Quaternion.Euler(0,player.transform.eulerAngles.y,0);
			player.transform.position = new Vector3 (player.transform.position.x,player.transform.position.y+3.0f,player.transform.position.z);

		} else {
			player.transform.rotation = Quaternion.Euler(0,player.transform.eulerAngles.y,0);
			player.transform.position = new Vector3 (player.transform.position.x,player.transform.position.y+3.0f,player.transform.position.z);
			
		}

	}
	public void updateGUI() {
		// Update calls this every frame, so the buttons always follow reverseCheck: reverse mode
		// shows reverse and brake, and forward mode shows drive and race.
		if (!reverseCheck) {
			reverseBtn.SetActive (false);
			brakeBtn.SetActive (false);

			driveBtn.SetActive (true);
			raceBtn.SetActive (true);
		} else {
			reverseBtn.SetActive (true);
			brakeBtn.SetActive (true);

			driveBtn.SetActive (false);
			raceBtn.SetActive (false);
		}
	}

	public void toggleReverse () {
		if (reverseCheck) {
			reverseCheck = false;
		} else {
			reverseCheck = true;
		}
	}

	public void toVehicleSelection () {
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		SceneManager.LoadScene ("CharacterSelection");
	}

	void OnApplicationQuit() {
		logGameTime();
		PlayerPrefs.Save();
	}

	public void logGameTime () {
		// Time.time counts scaled seconds since the app started, across all scenes and excluding
		// time spent at timeScale 0. For example, 250 seconds gives about 4.17 and logs
		// GreaterThanFour.
		float gameTime = Time.time / 60;
		print ("min: " + gameTime);
		// Only the highest matching bucket is logged, and a time of exactly zero logs nothing.
		if (gameTime > 5) {
			Analytics.LogEvent ("GamePlay", "MinutesPlayed:GreaterThanFive", gameTime);
		} else if (gameTime > 4) {
			Analytics.LogEvent ("GamePlay", "MinutesPlayed:GreaterThanFour", gameTime);
		} else if (gameTime > 3) {
			Analytics.LogEvent ("GamePlay", "MinutesPlayed:GreaterThanThree", gameTime);
		} else if (gameTime > 2) {
			Analytics.LogEvent ("GamePlay", "MinutesPlayed:GreaterThanTwo", gameTime);
		} else if (gameTime > 1) {
			Analytics.LogEvent ("GamePlay", "MinutesPlayed:GreaterThanOne", gameTime);
		} else if (gameTime > 0) {
			Analytics.LogEvent ("GamePlay", "MinutesPlayed:GreaterThanZero", gameTime);
		}
	}
		
	void RequestRewardedVideo()
	{
		rewardedVideo.RequestRewardBasedVideo();
	}
public void  showAdmobRewardedVideo () {
	rewardedVideo.showAdmobRewardedVideo();
		}
	void Awake () {
		// Awake runs before Start and needs an object tagged Music with an AudioSource, otherwise
		// it throws.
		GameObject.FindGameObjectWithTag ("Music").GetComponent<AudioSource>().volume = 0.3f;
	}
	void Update () {
		updateGUI();
// Characters 1 and 2 fail at 7 hits, the others at 9; >= also catches hits that arrive together.
// oneTimeCheck stops a second GameOver being scheduled.
if (GameConstants.activeCharacter <3){
		if (GameConstants.hitCount >= 7 && !oneTimeCheck ) {
			Invoke ("GameOver", 3.0f);
			oneTimeCheck = true;
		}
}else {
	if (GameConstants.hitCount >= 9 && !oneTimeCheck  ) {
		Invoke ("GameOver", 3.0f);
		oneTimeCheck = true;
	}

}
		// A broken chain (ChainBreak) fails the level the same way.
		if (GameConstants.isLevelFail && !oneTimeCheck) {
			Invoke ("GameOver", 3.0f);
			oneTimeCheck = true;
		}
	}

	public void ShowRewardedAd()
	{
		BtnSound.Play ();
		// If the rewarded placement isn't ready, only the message text changes and no callback
		// follows.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo",options);
		}else{
			rewardText.text = "No Reward At the Moment";

		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a finished ad grants the reward: it advances progress through nextLevel and then
		// leaves for level selection. A skipped or failed ad only updates the text.
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			Analytics.LogEvent ("RewardedVideo", "UnitySkipLevel", GameConstants.activeLevel);
			nextLevel();
			gotoLevelSelection();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			rewardText.text = "No Reward At the Moment Or No Internet!";

			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			rewardText.text = "No Reward At the Moment Or No Internet!";

			break;
		}
	}


	public void pauseGame () {
		// pauseCheck stays true until clearPauseCheck runs 0.4 seconds after resumeGame.
		GameConstants.pauseCheck = true;
		listener.enabled = false;
		BtnSound.Play ();
		// A time scale of 0 also halts Invoke timers and physics until resumeGame or a scene load
		// restores it.
		Time.timeScale = 0;
		updateCheck = false;
		pausePanel.SetActive (true);
	}

	public void resumeGame () {
		// Invoke counts scaled time, so this delay starts counting once timeScale is set back to 1
		// below.
		Invoke ("clearPauseCheck", 0.4f);
		listener.enabled = true;
		BtnSound.Play ();
		Time.timeScale = 1;
		updateCheck = true;
		pausePanel.SetActive (false);
	}

	public void clearPauseCheck () {
		GameConstants.pauseCheck = false;
	}

	public void toMainMenuWithAd () {
		BtnSound.Play ();
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		Time.timeScale = 1;
loading.SetActive (true);
		Application.LoadLevel ("MainMenu");
	}

	public void restartGameWithAd () {
		BtnSound.Play ();
		Time.timeScale = 1;
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		loading.SetActive (true);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	public void toMainMenu () {
		BtnSound.Play ();
		Time.timeScale = 1;

		loading.SetActive (true);
		Application.LoadLevel ("MainMenu");

	}

	public void restartGame () {
		BtnSound.Play ();
		Time.timeScale = 1;
		// LevelComplete has already advanced activeLevel through nextLevel, so a restart after
		// completion steps back one to replay the same level. For example, finishing level 5 sets
		// 6, and restarting sets it back to 5.
		if (GameConstants.isLevelComplete) {
			GameConstants.activeLevel--;
		}
		loading.SetActive (true);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);

	}

	public void nextLevel () {
		// Finishing level 10 or 20 saves the matching car unlock and shows its unlock panel.
		if (GameConstants.activeLevel == 10) {
			toggleUnlockPanel (true);
			PlayerPrefs.SetInt (GameConstants.car1, 1);
			PlayerPrefs.Save ();
		}
		if (GameConstants.activeLevel == 20) {
			toggleUnlockPanel2 (true);
			PlayerPrefs.SetInt (GameConstants.car2, 1);
			PlayerPrefs.Save ();
		}
		// The stored unlock only rises when the player finishes the newest unlocked level or a
		// later one; a missing key reads as 0. For example, with 5 stored, finishing 5 stores 6,
		// while finishing 3 moves activeLevel to 4 and leaves the store unchanged.
		if (GameConstants.activeLevel >= PlayerPrefs.GetInt (GameConstants.unlockedLevels, 0)) {
			GameConstants.activeLevel++;
			int temp = GameConstants.activeLevel;
			Debug.Log ("temp: " + temp);
			PlayerPrefs.SetInt (GameConstants.unlockedLevels, temp);
			PlayerPrefs.Save ();
		} else {
			GameConstants.activeLevel++;
		}
	}

	public void gotoLevelSelection () {
		BtnSound.Play ();
		Application.LoadLevel ("LevelSelection");
	}

	public void toggleRatePanel (bool val) {
		if (val) {
			// The static counter survives scene loads and runs 0 to 3, so the panel is offered on
			// every fourth call with true, unless the player has already rated.
			if (GameConstants.rateUsCount == 3) {
				if (PlayerPrefs.GetInt (GameConstants.rateUs) != 1) {
					rateUsPanel.SetActive (true);
				}
				GameConstants.rateUsCount = 0;

			} else {
				GameConstants.rateUsCount += 1;

			}
		} else {
			rateUsPanel.SetActive (false);
		}
	}

	public void toggleConfirmPanel (bool val) {
		if (val) {
			// Opening the confirm panel swaps it with the fail panel and sets updateCheck to
			// false; closing it only swaps the panels back.
			levelFailPanel.SetActive (false);
			confirmPanel.SetActive (true);
			updateCheck = false;
		} else {
			confirmPanel.SetActive (false);
			levelFailPanel.SetActive (true);
		}
	}

	public void toggleUnlockPanel2 (bool val) {
		if (val) {
			unlockPanel2.SetActive (true);
		} else {
			unlockPanel2.SetActive (false);
		}
	}

	public void toggleUnlockPanel (bool val) {
		if (val) {
			unlockPanel.SetActive (true);
		} else {
			unlockPanel.SetActive (false);
		}
	}

	public void toggleComplatePanel (bool val) {
		if (val) {
			levelCompletePanel.SetActive (true);
		} else {
			// Closing the complete panel restores the time scale that LevelComplete set to 0.
			Time.timeScale = 1;
			levelCompletePanel.SetActive (false);
		}
	}

	public void GameOver() {
		adCheck = true;
		// Update schedules this 3 seconds after a fail condition; it then freezes time and mutes
		// the listener under the fail panel.
		listener.enabled = false;
		Analytics.LogLevelFail (GameConstants.activeLevel);
		levelFailPanel.SetActive (true);
		Time.timeScale = 0;
		TsAdsManager.ShowUnityAd ();
		Debug.Log ("Game Over");

	}

	public void LevelComplete () {

		// The reward is 1000 minus parkingCount; for example, 150 deducted adds 850 to the stored
		// currency, which reads as 0 if the key is unset.
		completionText.text = "Level Complete Reward: \t\t 1000" + "\n" + "Points Deducted: \t\t\t\t\t " + GameConstants.parkingCount + "\n\nTotal Points Rewarded: \t\t "+ (1000-GameConstants.parkingCount);
		PlayerPrefs.SetInt (GameConstants.currency, PlayerPrefs.GetInt(GameConstants.currency)+ (1000-GameConstants.parkingCount));
		listener.enabled = false;
		// nextLevel has not run yet here, so activeLevel is the level just finished.
		Analytics.LogLevelComplete (GameConstants.activeLevel);
		levelCompletePanel.SetActive (true);
		GameConstants.isLevelComplete = true;
		// nextLevel runs only after the analytics call, so activeLevel moves to the next level
		// here and isLevelComplete lets restartGame undo it.
		nextLevel ();

		toggleRatePanel (true);

		Debug.Log ("Level Complete");
		Time.timeScale = 0;

		// The two interstitial calls alternate through toggleAdCheck, so consecutive completions
		// show different ads.
		if(GameConstants.toggleAdCheck == 1){
			TsAdsManager.ShowChartboost ();
			GameConstants.toggleAdCheck = 2;
		}else{
			TsAdsManager.ShowAdmobInterstitial();
			TsAdsManager.InitializeAdmobInterstitial();
			GameConstants.toggleAdCheck = 1;
		}
	}

	public void RateUs() {
		BtnSound.Play ();
		Application.OpenURL(GameConstants.rateUsLink);
		// Once rateUs is stored as 1, toggleRatePanel no longer shows the panel.
		PlayerPrefs.SetInt (GameConstants.rateUs, 1);
		PlayerPrefs.Save();
		toggleRatePanel (false);
	}


	public void fadeIn(float time) {
		iTween.CameraFadeAdd ();
		// The camera fades to full cover over the given time, and fadeOut clears it over 1.5
		// seconds, starting 2 seconds after this call.
		iTween.CameraFadeTo (iTween.Hash ("amount", 1.0f, "time", time));
		Invoke ("fadeOut", 2.0f);
	}

	public void fadeOut () {
		iTween.CameraFadeAdd ();
		iTween.CameraFadeTo (iTween.Hash ("amount", 0.0f, "time", 1.5));
	}
}
