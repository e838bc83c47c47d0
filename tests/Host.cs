using System;
using System.IO;
using UnityEngine;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for a test: an empty engine, the game's constants as at launch and the log
/// captured. Scenes (the example's) places scripts with the fields a scene would set.
/// </summary>
public abstract class Host
{
	readonly StringWriter log = new StringWriter ();

	protected Host () {
		Engine.Reset ();
		typeof(GameConstants).TypeInitializer.Invoke (null, null);
		Console.SetOut (log);
	}

	protected bool Logged (string text) {
		return log.ToString ().Contains (text);
	}

	protected static T Make<T> (string tag = "Untagged") where T : Component {
		return Scenes.Place<T> (typeof(T).Name, tag);
	}

	protected static GameObject[] Objects (int count) {
		var objects = new GameObject[count];
		for (int i = 0; i < count; i++) objects[i] = new GameObject ("item" + (i + 1));
		return objects;
	}

	/// <summary>The GamePlay scene, with the main menu's Music object that Awake turns down.</summary>
	protected static GamePlayManager Level () {
		new GameObject ("Music") { tag = "Music" }.AddComponent<AudioSource> ();
		return Scenes.GamePlay ();
	}
}
