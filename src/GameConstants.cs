/*
 * Holds static state that lives in memory and is shared across scenes: the current level and
 * character, per-level flags, several of which GamePlayManager.Start resets, PlayerPrefs key
 * names, ad identifiers and store links. Nothing here survives a restart by itself; persistent
 * values go through PlayerPrefs under the keys listed.
 */
using UnityEngine;

public static class GameConstants {
	//	Level Constants

	public static int activeLevel = 1;
	public static int	activeMode = 1;
	/// <summary>
	/// GamePlayManager.LevelComplete subtracts this from the 1000-point reward, so a value of 250
	/// yields 750 points.
	/// </summary>
	public static int parkingCount = 0;
	public static int bombCount = 0;
	public static int	rateUsCount = 0;
	/// <summary>
	/// LevelComplete flips this between 1 and 2 to alternate which interstitial is shown after each
	/// completed level.
	/// </summary>
	public static int	toggleAdCheck = 1;
	/// <summary>
	/// GamePlayManager.Update schedules GameOver once this reaches 7 for characters 1 and 2, or 9
	/// for the others.
	/// </summary>
	public static int hitCount = 0;
	public static int	privacyCount = 0;

	//character constants

	public static int activeCharacter = 1;
	public static int[] riderCount = {1,1,2,1,2,2,3,2,3,2,3,1,4,5,5};

	// Player Preferences
	public static string unlockedLevels = "unlockedLevels";
	public static string rateUs = "rateUs";

	public static string	car1 = "car1";
	public static string	car2 = "car2";
	public static string	car3 = "car3";
	public static string	car4= "car4";
	public static string	car5 = "car5";
	public static string	car6 = "car6";
	public static string	currency = "currency";
	public static string	removeAds = "removeAds";
	public static string	startCheck = "startCheck";
	public static string	privacy = "privacy";
	public static string	AdmobRewardedVideoID = "YOUR_ADMOB_REWARDED_VIDEO_ID";
	public static string	AdmobIOSRewardedVideoID = "YOUR_ADMOB_IOS_REWARDED_VIDEO_ID";
	public static string	UnityAndroidAdID = "YOUR_UNITY_ANDROID_GAME_ID";
	public static string	UnityIOSAdID = "YOUR_UNITY_IOS_GAME_ID";
	public static string	packageName = "com.example.car.crash.driving.school.demolition.parking";
	public static string	marketingPackageName = "com.example.driving.academy.parking.simulator";
	public static string	moreAppsLink = "https://play.google.com/store/apps/developer?id=Example+Studio";
	/// <summary>
	/// Static initializers run in textual order, so packageName is already set when this is built;
	/// a later change to packageName does not update the link.
	/// </summary>
	public static string rateUsLink = "https://play.google.com/store/apps/details?id="+packageName;
	public static string marketingLink = "https://play.google.com/store/apps/details?id="+marketingPackageName;

	// Level Constants
	public static bool isLevelComplete = false;
	public static bool isLevelFail = false;
	public static int enemyDeadCount = 0;
	public static int bulletCount = 0;
	public static bool isAlert = false;
	public static bool isHeliInAir = false;
	public static bool firstObjectiveCleared = false;
	public static bool secondObjectiveCleared = false;
	public static bool thirdObjectiveCleared = false;
	public static bool pauseCheck = false;
	public static bool lastEnemyCheck = false;
	public static bool policyPanelOn = false;


}
