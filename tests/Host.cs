using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for a test: an empty engine, the game's constants as at launch and the log
/// captured. Scenes (the example's) places scripts with the fields a scene would set. No test's
/// log may hold an exception that a script threw.
/// </summary>
public abstract class Host : IDisposable
{
	static readonly FieldInfo[] constants = typeof(GameConstants).GetFields ();
	static readonly object[] atLaunch = constants.Select (field => field.GetValue (null)).ToArray ();
	readonly StringWriter log = new StringWriter ();

	protected Host () {
		Engine.Reset ();
		for (int i = 0; i < constants.Length; i++) constants[i].SetValue (null, atLaunch[i]);
		Console.SetOut (log);
	}

	public void Dispose () {
		Assert.False (Logged ("Exception"), log.ToString ());
	}

	protected int Count (string text) {
		return log.ToString ().Split (text).Length - 1;
	}

	protected bool Logged (string text) {
		return Count (text) > 0;
	}

	protected static T Make<T> (string tag = "Untagged") where T : Component {
		return Scenes.Place<T> (typeof(T).Name, tag);
	}

	/// <summary>
	/// Hands each product to onSuccess in a new scene, as the store would on a purchase, and checks
	/// the prefs it sets: remove ads, the cars (car1 and car6) and the unlocked levels.
	/// </summary>
	protected static void DeliverEach (string store, System.Func<System.Action<Sdkbox.Product>> scene) {
		foreach (var (id, ads, cars, levels) in new[] { ("android.test.purchased", 1, 1, 60), (store + "removeads", 1, 0, 0),
			(store + "unlockselection", 0, 1, 0), (store + "unlocklevels", 0, 0, 60), (store + "unlockall", 1, 1, 60), ("unknown", 1, 0, 0) }) {
			Engine.Reset ();
			scene () (new Sdkbox.Product { name = id, id = id });
			Assert.Equal ((ads, cars, cars, levels), (PlayerPrefs.GetInt (GameConstants.removeAds), PlayerPrefs.GetInt (GameConstants.car1),
				PlayerPrefs.GetInt (GameConstants.car6), PlayerPrefs.GetInt (GameConstants.unlockedLevels)));
		}
	}

	/// <summary>The level fails that many seconds from now, not a frame sooner.</summary>
	protected static void FailsAfter (GamePlayManager gpm, float seconds) {
		Engine.Run (seconds - 0.02f);
		Assert.False (gpm.levelFailPanel.activeSelf);
		Engine.Run (0.02f);
		Assert.True (gpm.levelFailPanel.activeSelf);
	}

	/// <summary>
	/// The GamePlay scene, with the main menu's Music object that Awake turns down and the
	/// RewardedVideo object that the menu leaves alive.
	/// </summary>
	protected static GamePlayManager Level () {
		SceneManager.LoadScene ("GamePlay");
		new GameObject ("Music") { tag = "Music" }.AddComponent<AudioSource> ();
		new GameObject ("RewardedVideo").AddComponent<RewardedVideo> ();
		return Scenes.GamePlay ();
	}
}
