using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects with the fields the scene sets, as Unity does when it loads a scene
/// file. No scene file exists here: these are the scenes' plainest working form.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The script on a new object. Each unset GameObject field gets a new hidden object (panels start
	/// hidden) and each unset engine component field (Text, AudioSource, Image...) a new object holding
	/// one, as the scene's references would.
	/// </summary>
	public static T Place<T> (string name, string tag = "Untagged") where T : Component {
		var script = new GameObject (name) { tag = tag }.AddComponent<T> ();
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

	/// <summary>That many new objects, named name1, name2...</summary>
	public static GameObject[] Objects (string name, int count) {
		var objects = new GameObject[count];
		for (int i = 0; i < count; i++) {
			objects[i] = new GameObject (name + (i + 1));
		}
		return objects;
	}

	/// <summary>An object that the host's collisions use: a Rigidbody and a Collider.</summary>
	public static GameObject Body (string name, string tag) {
		var body = new GameObject (name) { tag = tag };
		body.AddComponent<Rigidbody> ();
		body.AddComponent<Collider> ();
		return body;
	}

	public static MainMenu MainMenu () {
		var music = new GameObject ("Music") { tag = "Music" };
		music.AddComponent<AudioSource> ();
		music.AddComponent<BgSoundController> ();
		new GameObject ("RewardedVideo").AddComponent<RewardedVideo> ();
		var menu = Place<MainMenu> ("MainMenu");
		menu.removeAdsBtn.SetActive (true);
		menu.cars = Objects ("Car", 5);
		var policy = Place<PrivacyPolicy> ("PrivacyPolicy");
		policy.privacyLink = "https://example.com/privacy-policy";
		return menu;
	}

	public static ModeSelection ModeSelection () {
		return Place<ModeSelection> ("ModeSelection");
	}

	/// <summary>The character selection: the script browses seven characters.</summary>
	public static CharacterSelection CharacterSelection () {
		var selection = Place<CharacterSelection> ("CharacterSelection");
		selection.characters = Objects ("Character", 7);
		return selection;
	}

	/// <summary>
	/// The level: GamePlayManager, the player, the briefing, the timer, a breakable car part, a pole
	/// and the end of the course. The Music and RewardedVideo objects of the main menu are still there.
	/// </summary>
	public static GamePlayManager GamePlay () {
		var gpm = Place<GamePlayManager> ("GamePlayManager");
		gpm.player = Body ("Player", "Player");
		gpm.mainCam.SetActive (true);
		gpm.mainCanvas.SetActive (true);
		gpm.nextBtn.SetActive (true);
		gpm.changeControlsBtn.SetActive (true);
		gpm.changeControlsBtn.AddComponent<Image> ();
		gpm.steeringBtn = new Sprite ();
		gpm.ButtonBtn = new Sprite ();
		gpm.damageTxt.SetActive (true);
		gpm.damageTxtPOS.SetActive (true);
		gpm.lm = Place<LevelManager> ("LevelManager");
		gpm.time = Place<Timer> ("Timer");
		gpm.time.gpm = gpm;
		gpm.dialogScript = Place<DialogScript> ("Dialog");
		gpm.dialogScript.gpm = gpm;
		gpm.dialogScript.gameObject.AddComponent<Animator> ();
		var part = Place<DestructibleParts> ("CarPart", "part");
		part.gameObject.AddComponent<MeshCollider> ().isTrigger = true;
		part.gameObject.AddComponent<Rigidbody> ().isKinematic = true;
		part.transform.parent = gpm.player.transform;
		Body ("Pole", "pole");
		var end = Place<Obstacles> ("End", "End");
		end.gpm = gpm;
		end.gameObject.AddComponent<MeshRenderer> ();
		return gpm;
	}
}
