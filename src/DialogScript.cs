/*
 * Shows a timed objective banner. On start it hides the main game canvas, picks a message for the
 * current level, and later plays a closing animation before bringing the canvas back. scaleUp
 * reuses the same banner for any text. scaleDown and hideDialog run as a chain of Invoke calls, so
 * the shared main canvas stays hidden for as long as the banner is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogScript : MonoBehaviour {

	public Text dialogText;
	public GamePlayManager gpm;

	void Start () {
		gpm.mainCanvas.SetActive (false);

		// Levels outside 1 to 10 match no case, so the Text keeps whatever it already holds.
		switch (GameConstants.activeLevel) {
		case 1:
			dialogText.text = "Escape Your Cell and Kill All the Guards Blocking Your Way";
			break;
		case 2:
			dialogText.text = "Go Up the Stairs to Find a Way Out, Kill Any Guard in Your Way!";
			break;
		case 3:
			dialogText.text = "Kill the Guard in the Guard Room and get the Keys to Prison";
			break;
		case 4:
			dialogText.text = "The Main Key is Missing, Goto the Control Room and Find a Way to Escape";
			break;
		case 5:
			dialogText.text = "The Garbage Tunnel is Open Now, Escape Through It!";
			break;
		case 6:
			dialogText.text = "Find a Way to Escape from the Top of Tower, Kill Any Guard that Gets in Your Way!";
			break;
		case 7:
			dialogText.text = "Escape the Prison From the Main Gate, Kill all the Guards that get in Your Way";
			break;
		case 8:
			dialogText.text = "Kill All the Guards that Get in Your Way!";
			break;
		case 9:
			dialogText.text = "Escape From the Main Gate, Knock Out Any Terrorist in Your Way!";
			break;
		case 10:
			dialogText.text = "Your Hero has Gone Berserk! Kill 5 Public Civilians!";
			break;
		}

		Invoke ("scaleDown", 4.5f);
	}

	public void scaleDown () {
		// Setting "complete" to true drives the child Animator into its closing state, and
		// hideDialog restores the game canvas 1.2 seconds later.
		GetComponentInChildren<Animator> ().SetBool ("complete", true);
		Invoke ("hideDialog", 1.2f);
	}

	public void scaleUp (string textToDisplay) {
		gpm.mainCanvas.SetActive (false);
		gameObject.SetActive (true);
		dialogText.text = textToDisplay;
		// Clearing "complete" lets the animation open again when the banner is reused after an
		// earlier close.
		GetComponentInChildren<Animator> ().SetBool ("complete", false);
		Invoke ("scaleDown", 3.5f);
	}

	public void hideDialog () {
		gameObject.SetActive (false);
		gpm.mainCanvas.SetActive (true);
	}
}
