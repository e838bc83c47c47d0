/*
 * Each test places level scripts such as destination points, the garbage truck, waypoint walkers,
 * chain breaks and barrier poles, mostly inside the GamePlay scene from Host's Level. It calls
 * their trigger, collision or scene methods directly, then lets Engine.Run play out their timed
 * steps. The checks read active flags, parents, animator bools, the fade amount, GameConstants and
 * counts in the log. The tag given to Make picks what a DestinationPoint or AnimationSet does.
 */
using UnityEngine;
using Xunit;

public class LevelObjectsTests : Host
{
	[Fact] // job 31
	public void DestinationPoints () {
		var gpm = Level ();
		Engine.Run (6);
		var player = gpm.player.GetComponent<Collider> ();
		// A Start point shows the next destination and hides itself.
		var start = Make<DestinationPoint> ("Start");
		start.OnTriggerEnter (player);
		Assert.True (start.nextDestination.activeSelf && !start.gameObject.activeSelf);
		var bomb = Make<DestinationPoint> ("bomb");
		// The explosion is parented first, so the test can see the bomb detach it.
		bomb.explosion.transform.parent = bomb.transform;
		bomb.OnTriggerEnter (player);
		Assert.True (bomb.explosion.activeSelf && bomb.explosion.transform.parent == null);
		var point = Make<DestinationPoint> ("End");
		point.gpm = gpm;
		// The stretcher scene hides the canvas and has the fade full by 5.5 s. By 6.5 s it shows
		// the next destination along with the hospital instruction.
		point.startStretcherScene ();
		Assert.False (gpm.mainCanvas.activeSelf);
		Engine.Run (5.5f);
		Assert.Equal (1, iTween.fadeAmount);
		Engine.Run (1);
		Assert.True (point.nextDestination.activeSelf && gpm.dialogScript.dialogText.text == "Now Drive to The City Central Hospital");
		// Entering the End point at this stage fails the level within one second.
		point.OnTriggerEnter (player);
		Engine.Run (1);
		Assert.True (gpm.levelFailPanel.activeSelf);
		// The fail stopped time, so time is started again before the next scenes run.
		Time.timeScale = 1;
		// The gate and gutter scenes both hide the canvas and the main camera. Within 6 s the
		// level completes, with a single completion in the log.
		point.startGateScene ();
		point.startGutterScene ();
		Assert.False (gpm.mainCanvas.activeSelf || gpm.mainCam.activeSelf);
		Engine.Run (6);
		Assert.True (GameConstants.isLevelComplete && gpm.mainCanvas.activeSelf);
		Assert.Equal (1, Count ("Complete GamePlay"));
		// Time is restarted again, and Complete2 completes the level a second time within 9 s.
		Time.timeScale = 1;
		var last = Make<DestinationPoint> ();
		last.gpm = gpm;
		last.Complete2 ();
		Engine.Run (9);
		Assert.Equal (2, Count ("Complete GamePlay"));
	}

	[Fact] // job 32
	public void GarbagePickupOnLevelOne () {
		var gpm = Level ();
		var truck = Make<GarbageTruck> ();
		truck.gpm = gpm;
		var animator = truck.gameObject.AddComponent<Animator> ();
		gpm.mainCam.SetActive (false);
		Engine.Run (0.02f);
		// Pickup hangs the can on the hooks. Drop is set by 7 s and the fade is full by 14 s. The
		// main camera and the can's parent return by 15.3 s, and the level completes by 16.8 s.
		truck.pickUpGarbage ();
		Assert.True (truck.trashCan.transform.parent == truck.hooks.transform && animator.GetBool ("isPick"));
		Engine.Run (7);
		Assert.True (animator.GetBool ("isDrop"));
		Engine.Run (7);
		Assert.Equal (1, iTween.fadeAmount);
		Engine.Run (1.3f);
		Assert.True (gpm.mainCam.activeSelf && truck.trashCan.transform.parent == truck.transform && !GameConstants.isLevelComplete);
		Engine.Run (1.5f);
		Assert.True (GameConstants.isLevelComplete);
	}

	[Fact] // job 33
	public void TimerRunsOutOnce () {
		var gpm = Level ();
		// With 10 s on the clock, one second gone leaves 9, and the Enemy collision takes 3 more,
		// leaving 6. The fail comes when those 6 run out.
		gpm.time.timeLeft = 10;
		var truck = Make<GarbageTruck> ();
		truck.gpm = gpm;
		Engine.Run (1);
		truck.OnCollisionEnter (new Collision (new GameObject ("car") { tag = "Enemy" }));
		Assert.Equal (6, gpm.time.timeLeft, 3);
		FailsAfter (gpm, 6);
		// Running on after the fail logs no second failure.
		Time.timeScale = 1;
		Engine.Run (1);
		Assert.Equal (1, Count ("Fail GamePlay"));
	}

	/// <summary>
	/// Builds a path object whose children are points on the x axis at the given x values, in
	/// order.
	/// </summary>
	static GameObject Path (params float[] xs) {
		var path = new GameObject ("path");
		foreach (var x in xs) new GameObject ("point") { transform = { position = new Vector3 (x, 0, 0), parent = path.transform } };
		return path;
	}

	[Fact] // job 34
	public void CivilianWalksBack () {
		var truck = Make<GarbageTruck> ();
		var walker = Make<MyWayPoint> ();
		walker.path = Path (1, 2);
		(walker.go, walker.speed) = (false, 1);
		truck.civilian = walker.gameObject;
		var animator = walker.gameObject.AddComponent<Animator> ();
		// CivilianReturn sets both idle and walking and turns the walk around. go starts false and
		// is set by 0.5 s, with the walker not yet moved.
		truck.CivilianReturn ();
		Assert.True (animator.GetBool ("isIdle") && animator.GetBool ("isWalking") && walker.reverse);
		Engine.Run (0.5f);
		Assert.True (walker.go && walker.transform.position.x == 0);
		// By 5 s the civilian has walked off along +x and is hidden.
		Engine.Run (4.5f);
		Assert.True (!walker.gameObject.activeSelf && walker.transform.position.x > 0);
	}

	[Fact] // job 35
	public void WaypointsWalkedInTurn () {
		var walker = Make<MyWayPoint> ();
		walker.path = Path (2, 4);
		(walker.speed, walker.minDistance) = (10, 0.1f);
		// At speed 10, 0.2 s covers the 2 units to the first point. By 0.6 s the walker is within
		// minDistance of x = 4 and has stopped.
		Engine.Run (0.2f);
		Assert.Equal (2, walker.transform.position.x, 2);
		Engine.Run (0.4f);
		Assert.True (!walker.go && System.Math.Abs (walker.transform.position.x - 4) < 0.1f);
		var back = Make<MyWayPoint> ();
		back.path = Path (2, 4);
		(back.speed, back.minDistance, back.reverse) = (10, 0.1f, true);
		// Walking in reverse, num is still 0 at 0.42 s and has become 1 by 0.64 s, with go set.
		Engine.Run (0.42f);
		Assert.Equal (0, back.num);
		Engine.Run (0.22f);
		Assert.True (back.go && back.num == 1);
		var wanderer = Make<MyWayPoint> ();
		// All three points are at the same place, so every random pick has to stay among indexes 0
		// to 2.
		wanderer.path = Path (0, 0, 0);
		wanderer.rand = true;
		for (int i = 0; i < 20; i++) {
			Engine.Run (0.02f);
			Assert.InRange (wanderer.num, 0, 2);
		}
	}

	[Fact] // job 36
	public void ChainBreakFailsTheLevel () {
		var gpm = Level ();
		Engine.Run (0.02f);
		// A joint break fails the level within 3.02 s and logs the fail once.
		Make<ChainBreak> ().OnJointBreak (900);
		Engine.Run (3.02f);
		Assert.True (gpm.levelFailPanel.activeSelf && Count ("Fail GamePlay") == 1);
	}

	[Fact] // job 37
	public void BarrierPoleRaisesLowersAndSwings () {
		var pole = Make<AnimationSet> ("pole");
		pole.animator = pole.gameObject.AddComponent<Animator> ();
		pole.time = 2;
		var player = Scenes.Body ("Player", "Player").GetComponent<Collider> ();
		// When the player triggers a pole-tagged object, the pole goes up.
		pole.OnTriggerEnter (player);
		Assert.True (pole.animator.GetBool ("goUp"));
		// With time at 2, a trigger on a pole2 object lowers the pole. goBack is set 2.02 s later
		// and cleared 2 s after that.
		pole.gameObject.tag = "pole2";
		pole.OnTriggerEnter (player);
		Assert.False (pole.animator.GetBool ("goUp"));
		Engine.Run (2.02f);
		Assert.True (pole.animator.GetBool ("goBack"));
		Engine.Run (2);
		Assert.False (pole.animator.GetBool ("goBack"));
	}
}
