/*
 * Each test places one camera, light, animation or control script through Make and sets the fields
 * a scene would set. It then feeds input by writing Input's fields, advances the engine with
 * Engine.Run and checks positions, directions or active flags. Near compares vectors to within
 * 0.01, Target gives a fresh object turned 90 degrees about y, and Lit reads which object in a row
 * is lit.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class CameraEffectsTests : Host
{
	/// <summary>
	/// With a yaw of 90 the target's forward is +x, so behind it is -x, which the follow test's
	/// expected position relies on.
	/// </summary>
	static Transform Target () {
		var target = new GameObject ("target").transform;
		target.rotation = Quaternion.Euler (0, 90, 0);
		return target;
	}

	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True (Vector3.Distance (expected, actual) < 0.01f, expected + " != " + actual);
	}

	[Fact] // job 38
	public void FollowCameraSettlesBehindAndAbove () {
		var follow = Make<SmoothFollowCSharp> ();
		follow.target = Target ();
		Engine.Run (10);
		// Ten seconds lets the follow settle 10 units behind the target along -x and 5 above it,
		// looking down at it along (10, -5, 0).
		Near (new Vector3 (-10, 5, 0), follow.transform.position);
		Near (new Vector3 (10, -5, 0).normalized, follow.transform.forward);
	}

	[Fact] // job 39
	public void OrbitCameraTurnsWhileHeldAndClamps () {
		var orbit = Make<OrbitCam> ();
		orbit.target = Target ();
		// The axes are set before any button is held, and the first check shows they move nothing
		// without mouse button 0: the camera sits at (0, 0, -5), 5 units from the target.
		Input.axes["Horizontal"] = Input.axes["Vertical"] = 1;
		Engine.Run (0.1f);
		Near (new Vector3 (0, 0, -5), orbit.transform.position);
		Input.mouseButtons.Add (0);
		Engine.Run (1);
		Input.mouseButtons.Clear ();
		// Yaw is read after the button is released, yet it still changes in the next 0.1 s, so the
		// turn does not stop the moment the button goes up.
		var yaw = orbit.transform.eulerAngles.y;
		Engine.Run (0.1f);
		Assert.True (orbit.transform.eulerAngles.y != yaw);
		// After a second of full vertical input the pitch ends at 340, that is -20 degrees, and
		// the distance to the target stays 5.
		Assert.Equal (340, orbit.transform.eulerAngles.x, 2);
		Assert.Equal (5, Vector3.Distance (orbit.transform.position, orbit.target.position), 3);
	}

	[Fact] // job 40
	public void CircleAndLookAtTarget () {
		var circler = Make<RotateAround> ();
		circler.target = new GameObject ("center");
		circler.transform.position = new Vector3 (0, 0, -10);
		circler.speedMod = 4.5f;
		var looker = Make<MyLookAt> ();
		looker.target = circler.target.transform;
		looker.transform.position = new Vector3 (0, 0, 5);
		// One second at speedMod 4.5 takes the circler a quarter turn about the center, from (0,
		// 0, -10) to (-10, 0, 0), facing the center along +x. The looker at (0, 0, 5) faces -z
		// toward the center.
		Engine.Run (1);
		Near (new Vector3 (-10, 0, 0), circler.transform.position);
		Near (Vector3.right, circler.transform.forward);
		Near (new Vector3 (0, 0, -1), looker.transform.forward);
		// With the target cleared the looker keeps its last direction, and Host's Dispose would
		// fail the test if the null target left an exception in the log.
		looker.target = null;
		Engine.Run (0.04f);
		Near (new Vector3 (0, 0, -1), looker.transform.forward);
	}

	/// <summary>
	/// Gives the index of the last active object, or -1 when none is active. Earlier objects may be
	/// active too.
	/// </summary>
	static int Lit (GameObject[] objects) {
		return System.Array.FindLastIndex (objects, o => o.activeSelf);
	}

	[Fact] // job 41
	public void LightsAndArrowsTakeTurns () {
		var lights = Make<BackLightsEffect> ();
		lights.firstLights = new[] { new GameObject ("first").AddComponent<Light> () };
		lights.secondLights = new[] { new GameObject ("second").AddComponent<Light> () };
		var arrows = Make<DirectionArrowAnim> ();
		arrows.Arrows = Scenes.Objects ("item", 3);
		// The first lights are on in the first frame, the second set has taken over at 0.52 s and
		// the first is back at 1.02 s, so the sets alternate about every half second.
		Engine.Run (0.02f);
		Assert.True (lights.firstLights[0].gameObject.activeSelf && !lights.secondLights[0].gameObject.activeSelf);
		Engine.Run (0.5f);
		Assert.True (!lights.firstLights[0].gameObject.activeSelf && lights.secondLights[0].gameObject.activeSelf);
		Engine.Run (0.5f);
		Assert.True (lights.firstLights[0].gameObject.activeSelf);
		// The last lit arrow goes 1 at 1.02 s, 2 at 1.42 s, and back to 0 at 2.12 s after the
		// third.
		Assert.Equal (1, Lit (arrows.Arrows));
		Engine.Run (0.4f);
		Assert.Equal (2, Lit (arrows.Arrows));
		Engine.Run (0.7f);
		Assert.Equal (0, Lit (arrows.Arrows));
	}

	[Fact] // job 42
	public void HandPinnedToTarget () {
		var character = new GameObject ("character");
		var animator = character.AddComponent<Animator> ();
		var ik = character.AddComponent<IKHandling> ();
		ik.IKTarget = new GameObject ("handle") { transform = { position = new Vector3 (1, 2, 3) } }.transform;
		ik.IKWeight = 0.5f;
		Engine.Run (0.02f);
		// Within one frame the animator's right-hand goal takes the IK target's position and
		// IKWeight.
		Assert.Equal (new Vector3 (1, 2, 3), animator.GetIKPosition (AvatarIKGoal.RightHand));
		Assert.Equal (0.5f, animator.GetIKPositionWeight (AvatarIKGoal.RightHand));
	}

	[Fact] // job 43
	public void VehicleShownForCharacter () {
		var large = Make<SelectVehicle> ();
		GameConstants.activeCharacter = 2;
		// The first SelectVehicle exists before activeCharacter changes, so the choice is read
		// when it runs, not when it is made. Character 2 gets the small car and character 1 the
		// large one.
		Engine.Run (0.02f);
		Assert.True (!large.largeCar.activeSelf && large.smallCar.activeSelf);
		GameConstants.activeCharacter = 1;
		var small = Make<SelectVehicle> ();
		Engine.Run (0.02f);
		Assert.True (small.largeCar.activeSelf && !small.smallCar.activeSelf);
	}

	[Fact] // job 44
	public void ThirdPersonControl () {
		var camera = new GameObject ("camera") { tag = "MainCamera" };
		// The camera yaws to +x and pitches down 30 degrees. The movement checked below goes
		// straight along +x, so the pitch does not tilt it.
		camera.AddComponent<Camera> ().transform.rotation = Quaternion.Euler (30, 90, 0);
		var character = Make<ThirdPersonUserControl> ().GetComponent<ThirdPersonCharacter> ();
		Input.axes["Vertical"] = 1;
		Input.buttonsDown.Add ("Jump");
		Input.keys.Add (KeyCode.C);
		// Jump is pressed and C held in the same frame. The first frame shows only the crouch, the
		// jump appears one frame later, and it is gone the frame after that.
		Engine.Run (0.02f);
		Assert.True (character.crouching && !character.jumping);
		Engine.Run (0.02f);
		Assert.True (character.jumping);
		Engine.Run (0.02f);
		Assert.False (character.jumping);
		// Three frames at 0.04 each along the camera's flattened forward give 0.12 on x.
		Near (new Vector3 (0.12f, 0, 0), character.transform.position);
		// Without a MainCamera, the next character moves 0.04 in one frame along world +z instead.
		Object.Destroy (camera);
		var worldRelative = Make<ThirdPersonUserControl> ();
		Engine.Run (0.02f);
		Near (new Vector3 (0, 0, 0.04f), worldRelative.transform.position);
	}

	[Fact] // job 45
	public void ScreenShownAndHiddenLogged () {
		var screen = Make<MyTest> ();
		// Placing the object logs the enable message, and deactivating it logs the disable
		// message.
		Assert.True (Logged ("Screen Enabled") && !Logged ("Screen Disabled"));
		screen.gameObject.SetActive (false);
		Assert.True (Logged ("Screen Disabled"));
	}
}
