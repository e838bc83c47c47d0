using UnityEngine;

/// <summary>
/// Counts the level's time down; when it runs out the level fails, once.
/// </summary>
public class Timer : MonoBehaviour {

	public GamePlayManager gpm;
	public float timeLeft = 120.0f;
	private bool oneTimeCheck;

	// Update is called once per frame
	void Update () {
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0 && !oneTimeCheck) {
			timeLeft = 0;
			gpm.GameOver ();
			oneTimeCheck = true;
		}
	}
}
