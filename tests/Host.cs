using System;
using System.IO;
using UnityEngine;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for a test: an empty engine, the game's constants as at launch, the log
/// captured, and scripts placed on objects with the fields a scene would set.
/// </summary>
public abstract class Host
{
	readonly StringWriter log = new StringWriter();

	protected Host () {
		Engine.Reset ();
		typeof(GameConstants).TypeInitializer.Invoke (null, null);
		Console.SetOut (log);
	}

	protected bool Logged (string text) {
		return log.ToString ().Contains (text);
	}

	/// <summary>
	/// The script on its own object; each unset GameObject field gets a hidden object (panels start
	/// hidden), each unset engine component field (Text, AudioSource...) an object holding one.
	/// </summary>
	protected static T Make<T> (string tag = "Untagged") where T : Component {
		var script = new GameObject (typeof(T).Name) { tag = tag }.AddComponent<T> ();
		foreach (var field in typeof(T).GetFields ()) {
			if (field.GetValue (script) != null) continue;
			if (field.FieldType == typeof(GameObject)) {
				var obj = new GameObject (field.Name);
				obj.SetActive (false);
				field.SetValue (script, obj);
			} else if (field.FieldType.IsSubclassOf (typeof(Behaviour)) && field.FieldType.Assembly == typeof(GameObject).Assembly) {
				field.SetValue (script, new GameObject (field.Name).AddComponent (field.FieldType));
			}
		}
		return script;
	}

	protected static GameObject[] Objects (int count) {
		var objects = new GameObject[count];
		for (int i = 0; i < count; i++) objects[i] = new GameObject ("item" + (i + 1));
		return objects;
	}

	/// <summary>The GamePlay scene's manager, with the music object that Awake turns down.</summary>
	protected static GamePlayManager Level () {
		new GameObject ("Music") { tag = "Music" }.AddComponent<AudioSource> ();
		return Make<GamePlayManager> ();
	}
}
