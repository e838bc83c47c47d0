using UnityEngine;

public class ChainBreak : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Unity calls this when a joint on this object breaks; any break fails the level.
	/// </summary>
	public void OnJointBreak (float val) {
        
        GameConstants.isLevelFail = true;
        print("chain broke: " + val);
	}
}
