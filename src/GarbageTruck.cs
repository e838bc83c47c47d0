/*
 * Runs a scripted garbage pickup as a chain of Invoke calls. The trash can is parented to the
 * hooks and the pick animation plays. The drop plays 7 seconds later, and the camera fades 7
 * seconds after that. returnToGame then restores the main camera, canvas and player physics and
 * decides whether the level completes. Enemy collisions take 3 seconds off the shared timer.
 */
using UnityEngine;

public class GarbageTruck : MonoBehaviour {

	public GamePlayManager gpm;
	public GameObject civilian;
	public GameObject trashCan;
	public GameObject hooks;
	public GameObject truckBody;
	public GameObject garbage;
	public GameObject nextDestination;

	// Use this for initialization
	void Start () {
	
	}

	public void hidetimeImg () {
	}

	public void OnCollisionEnter (Collision other) {
		Debug.Log ("test");
		if (other.gameObject.tag == "Enemy") {
			gpm.time.timeLeft = gpm.time.timeLeft-3;
			Invoke ("hidetimeImg", 1.0f);
		}
	}

	public void returnToGame () {
		// Reparenting the can back to the truck stops it following the hooks before it is hidden.
		trashCan.transform.parent = this.gameObject.transform;
		trashCan.SetActive (false);
		garbage.SetActive (false);
		gpm.mainCam.SetActive (true);
		gpm.mainCanvas.SetActive (true);
		gpm.player.GetComponent<Rigidbody> ().isKinematic = false;

			// Level 1 completes after one pickup. Levels 4 and above need two: the first sets
			// firstObjectiveCleared and reveals nextDestination, and the second completes. Levels
			// 2 and 3 do neither here.
			if (GameConstants.activeLevel == 1) {
				Invoke ("Complete", 1.5f);
			}
			if (GameConstants.activeLevel >= 4) {
				if (GameConstants.firstObjectiveCleared) {
					Invoke ("Complete", 1.5f);

				} else {
					nextDestination.SetActive (true);
					GameConstants.firstObjectiveCleared = true;
				}
			}


	}

	public void startFade() {
		gpm.fadeIn (1.5f);
		// returnToGame runs 1.3 seconds into the fade, before fadeIn starts clearing the screen at
		// 2 seconds.
		Invoke ("returnToGame", 1.3f);
	}

	public void pickUpGarbage () {
		trashCan.transform.parent = hooks.transform;
		GetComponent <Animator> ().SetBool ("isPick", true);
		Invoke ("dropGarbage", 7.0f);
		}

	public void dropGarbage () {
		GetComponent <Animator> ().SetBool ("isDrop", true);
		Invoke ("startFade", 7.0f);
	}

	public void CivilianReturn () {
		// The civilian's waypoint route is reversed, its walk starts 0.5 seconds later, and the
		// civilian is hidden after another 4.5 seconds.
		civilian.GetComponent<Animator> ().SetBool ("isIdle",true);
		civilian.GetComponent<Animator> ().SetBool ("isWalking",true);
		civilian.GetComponent<MyWayPoint> ().reverse = true;
		Invoke ("CivilianReturn2",0.5f);
	}

	public void CivilianReturn2 () {
		civilian.GetComponent<MyWayPoint> ().go = true;
		Invoke ("CivilianReturn3",4.5f);
	}

	public void CivilianReturn3 () {
		civilian.SetActive (false);
	}

	public void Complete () {
		gpm.LevelComplete();
	}
	public void Fail () {
		gpm.GameOver();
	}

}
