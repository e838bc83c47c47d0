/*
 * Checks gameplay rules against GameConstants statics and PlayerPrefs: the per-character hit
 * limit, level-complete rewards and unlocks, rate and interstitial prompts, restart, camera angle
 * clamping, garbage pickup and pause. Most tests get a GamePlayManager from Level, advance time
 * with Engine.Run and call manager methods. Complete wraps one finished level, so tests can chain
 * completions and read the totals they build up in saved data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RulesTests : Host
{
	[Theory]
	[InlineData (1, 8, true)]
	[InlineData (3, 8, false)]
	[InlineData (3, 10, true)]
	public void HitLimitReachedByHitsArrivingTogether (int character, int hits, bool fails) {
		// Character 1 fails at 8 hits, while character 3 survives 8 and fails at 10.
		GameConstants.activeCharacter = character;
		var gpm = Level ();
		// The count jumps by two between runs, so a limit can be passed without the exact value
		// ever being seen. A fail must still be logged exactly once.
		GameConstants.hitCount = hits - 2;
		Engine.Run (0.02f);
		GameConstants.hitCount = hits;
		Engine.Run (5);
		// Time scale is restored and time run again to show that no second fail is logged.
		Time.timeScale = 1;
		Engine.Run (5);
		Assert.Equal (fails ? 1 : 0, Count ("Fail GamePlay"));
	}

	GamePlayManager Complete (int deducted) {
		var gpm = Level ();
		Engine.Run (0.02f);
		// parkingCount is the amount taken off the reward that LevelComplete pays out.
		GameConstants.parkingCount = deducted;
		gpm.LevelComplete ();
		return gpm;
	}

	[Fact]
	public void RewardAddsUpEvenWhenDeductionsPassIt () {
		// The totals fit a 1000 reward: 700 plus 1000 gives 1700, then 1000 minus 1200 takes 200
		// off, leaving 1500.
		Complete (300);
		Complete (0);
		Assert.Equal (1700, PlayerPrefs.GetInt (GameConstants.currency));
		Complete (1200);
		Assert.Equal (1500, PlayerPrefs.GetInt (GameConstants.currency));
	}

	[Fact]
	public void UnlockedLevelsOnlyGrow () {
		// With 25 levels unlocked and level 20 finished, the stored count stays 25 while
		// activeLevel moves to 21. Finishing also grants car2 and shows unlockPanel2.
		PlayerPrefs.SetInt (GameConstants.unlockedLevels, 25);
		GameConstants.activeLevel = 20;
		var gpm = Complete (0);
		Assert.Equal ((25, 21), (PlayerPrefs.GetInt (GameConstants.unlockedLevels), GameConstants.activeLevel));
		Assert.True (PlayerPrefs.GetInt (GameConstants.car2) == 1 && gpm.unlockPanel2.activeSelf && !gpm.unlockPanel.activeSelf);
	}

	[Fact]
	public void RatePanelOnEveryFourthCompletionUntilRated () {
		// The panel appears on the 4th and 8th completion. After RateUs, no later completion shows
		// it.
		var shown = Enumerable.Range (1, 8).Select (i => Complete (0).rateUsPanel.activeSelf).ToArray ();
		Assert.Equal (new[] { false, false, false, true, false, false, false, true }, shown);
		Complete (0).RateUs ();
		Assert.DoesNotContain (true, Enumerable.Range (1, 8).Select (i => Complete (0).rateUsPanel.activeSelf));
	}

	[Fact]
	public void InterstitialsTakeTurns () {
		// Three completions give two Chartboost and one AdMob interstitial, leaving toggleAdCheck
		// at 2.
		Complete (0);
		Complete (0);
		Complete (0);
		Assert.Equal ((2, 1), (Count ("ShowChartboost"), Count ("ShowAdmobInterstitial")));
		Assert.Equal (2, GameConstants.toggleAdCheck);
	}

	[Fact]
	public void RestartAfterAFailureKeepsTheLevel () {
		GameConstants.activeLevel = 6;
		var gpm = Level ();
		Engine.Run (0.02f);
		// Restarting after GameOver reloads GamePlay with activeLevel still 6.
		gpm.GameOver ();
		gpm.restartGame ();
		Assert.Equal ((6, "GamePlay"), (GameConstants.activeLevel, SceneManager.GetActiveScene ().name));
	}

	[Fact]
	public void ClampAngleWrapsOnceThenClamps () {
		// Angles past 360 in either direction are shifted by 360 once, so -370 becomes -10 and 370
		// becomes 10. Values still outside -20..80, such as 100 and -30, are clamped to the
		// limits.
		Assert.Equal (-10, OrbitCam.ClampAngle (-370, -20, 80));
		Assert.Equal (10, OrbitCam.ClampAngle (370, -20, 80));
		Assert.Equal (80, OrbitCam.ClampAngle (100, -20, 80));
		Assert.Equal (-20, OrbitCam.ClampAngle (-30, -20, 80));
	}

	[Theory]
	[InlineData (1, false, true)]
	[InlineData (2, false, false)]
	[InlineData (4, true, false)]
	public void GarbagePickupByLevel (int level, bool destinationShown, bool completes) {
		// Level 1 completes after one pickup, and level 2 neither completes nor shows a
		// destination. Level 4 shows a destination and completes after a second returnToGame.
		GameConstants.activeLevel = level;
		var gpm = Level ();
		var truck = Make<GarbageTruck> ();
		truck.gpm = gpm;
		Engine.Run (0.02f);
		truck.returnToGame ();
		Engine.Run (2);
		Assert.Equal ((destinationShown, completes), (truck.nextDestination.activeSelf, GameConstants.isLevelComplete));
		if (level < 4) return;
		truck.returnToGame ();
		Engine.Run (1.5f);
		Assert.True (GameConstants.isLevelComplete);
	}

	[Fact]
	public void NothingInvokedFiresWhilePaused () {
		var gpm = Level ();
		Engine.Run (0.02f);
		// While paused, 30 seconds of run time must leave the dialog open and the fade at 1. Six
		// seconds after resumeGame the dialog closes and fadeAmount is back to 0.
		gpm.fadeIn (1);
		gpm.pauseGame ();
		Engine.Run (30);
		Assert.True (gpm.dialogScript.gameObject.activeSelf && iTween.fadeAmount == 1 && GameConstants.pauseCheck);
		gpm.resumeGame ();
		Engine.Run (6);
		Assert.True (!gpm.dialogScript.gameObject.activeSelf && iTween.fadeAmount == 0 && !GameConstants.pauseCheck);
	}
}
