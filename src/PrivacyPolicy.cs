/*
 * Shows the privacy panel on every third load of this scene until the policy is accepted, counting
 * loads in a static GameConstants field. Acceptance is saved to PlayerPrefs and sets
 * policyPanelOn, which gates Escape handling in the main menu.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour {

	public GameObject privacyPanel;
	public string privacyLink;

	void Start () {
		GameConstants.privacyCount++;
		if (PlayerPrefs.GetInt (GameConstants.privacy) == 1) {
			GameConstants.policyPanelOn = true;
			privacyPanel.SetActive (false);
		} else if (GameConstants.privacyCount >= 3) {
			GameConstants.policyPanelOn = false;
			togglePrivacyPanel(true);
			GameConstants.privacyCount = 0;
		}
	}

	public void togglePrivacyPanel(bool val){
		if (val) {
			privacyPanel.SetActive (true);
			GameConstants.policyPanelOn = false;
		} else {
			privacyPanel.SetActive (false);
			GameConstants.policyPanelOn = true;
		}
	}

	public void acceptPolicy(){
		privacyPanel.SetActive (false);
		GameConstants.policyPanelOn = true;
		PlayerPrefs.SetInt (GameConstants.privacy, 1);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Declining only hides the panel and leaves policyPanelOn as it was.
	/// </summary>
	public void declinePolicy(){
		privacyPanel.SetActive (false);
	}

	public void visitWebsite(){
		Application.OpenURL (privacyLink);
	}
}
