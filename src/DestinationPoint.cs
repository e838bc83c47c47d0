/*
 * Acts as a trigger point whose role comes from its own tag. A Player entering an End point calls
 * GameOver one second later; a Start point activates nextDestination and hides itself; a bomb
 * point detaches and shows explosion. The remaining methods are timed scene steps on the shared
 * GamePlayManager. They hide or restore its canvas and camera and finish in Complete, which calls
 * LevelComplete at most once per instance through oneTimeCheck.
 */
using UnityEngine;

public class DestinationPoint : MonoBehaviour {

    public GamePlayManager gpm;
    public GameObject nextDestination,objHide,explosion;
    bool updateCheck;
    bool oneTimeCheck;
	void Start () {
	
	}

    public void OnTriggerEnter(Collider other)
    {
        if (this.gameObject.tag == "End" && other.gameObject.tag == "Player")
        {
            Invoke("Fail", 1);
        }
        if (this.gameObject.tag == "Start" && other.gameObject.tag == "Player")
        {
            nextDestination.SetActive(true);
            this.gameObject.SetActive(false);
        }
        if (this.gameObject.tag == "bomb" && other.gameObject.tag == "Player")
        {
            // Unparenting first means that deactivating or moving this object no longer
            // deactivates or moves the explosion.
            explosion.transform.parent = null;
            explosion.SetActive(true);
        }

    }

    public void OnTriggerExit(Collider other)
    {
    }
    public void OnCollisionEnter(Collision other)
    {
        Debug.Log("OnCollisionEnter: " + other.gameObject.name);
        if (this.gameObject.tag == "Player" && other.gameObject.tag == "Enemy" && GameConstants.isHeliInAir)
        {
        }

    }
    /// <summary>
    /// Fades in over 1.5 seconds; one second later, returnToGame restores the canvas, shows
    /// nextDestination and opens the dialog.
    /// </summary>
    public void startFade()
    {
        gpm.fadeIn(1.5f);
        Invoke("returnToGame", 1);
    }
    public void startGutterScene()
    {
        gpm.mainCanvas.SetActive(false);
        gpm.mainCam.SetActive(false);
        Invoke("Complete",6f);
    }
    public void startGateScene()
    {
        gpm.mainCanvas.SetActive(false);
        gpm.mainCam.SetActive(false);
        Invoke("Complete", 6f);
    }
    /// <summary>
    /// Hides only the canvas; startFade follows 5.5 seconds later.
    /// </summary>
    public void startStretcherScene()
    {
        gpm.mainCanvas.SetActive(false);
        Invoke("startFade", 5.5f);
    }
    public void returnToGame()
    {

        Debug.Log("returnToGame");
        gpm.mainCanvas.SetActive(true);
        nextDestination.SetActive(true); 
        gpm.dialogScript.scaleUp("Now Drive to The City Central Hospital");
        if (GameConstants.activeLevel == 1)
        {
        }

    }
    /// <summary>
    /// Restores the player, canvas and camera, then completes the level 9 seconds later.
    /// </summary>
    public void Complete2()
    {
        gpm.player.SetActive(true);
        gpm.mainCanvas.SetActive(true);
        gpm.mainCam.SetActive(true);
        Invoke("Complete", 9f);
    }
    public void Complete()
    {
        print("DP Complete");
        // Stops several scheduled Complete calls, such as those from Complete2 and startGateScene,
        // from each reporting LevelComplete.
        if (!oneTimeCheck)
        {
            gpm.mainCanvas.SetActive(true);
            gpm.LevelComplete();
            oneTimeCheck = true;
        }
    }
    public void Fail()
    {
        gpm.GameOver();
    }
    public void test()
    {
        GameConstants.isHeliInAir = true;
    }
}
