/*
 * Handles triggers for track objects. An object tagged obstacle that touches the Player freezes
 * it, flashes a warning material and fails the level after three seconds. An object tagged End
 * freezes the player, switches to the final camera and completes the level after three seconds.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour {

	public GamePlayManager gpm;
    public Material materialToRender;
    private Material objectMaterial;
    public bool isAnimator;

    // Use this for initialization
    void Start () {
        // Caches the original material so the flash can switch back to it.
        objectMaterial = this.gameObject.GetComponent<MeshRenderer>().material;
    }
	
	public void OnTriggerEnter(Collider other)
    {
        if (this.gameObject.tag == "obstacle" && other.gameObject.tag == "Player")
        {
            Debug.Log("player triggered " + isAnimator);
            other.gameObject.GetComponentInParent<Rigidbody>().isKinematic = true;
            changeMaterial();
            gpm.crashSound.Play();
            if(isAnimator) {
                print("stop");
                this.gameObject.GetComponentInParent<Animator>().speed = 0;
                    
                }
            Invoke("LevelFail", 3f);
        
        }

        if (this.gameObject.tag == "End" && other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponentInParent<Rigidbody>().isKinematic = true;
            gpm.finalCam.SetActive(true);
            gpm.mainCanvas.SetActive(false);
            Invoke("Complete", 3f);

        }
    }

    public void changeMaterial()
    {
        this.gameObject.GetComponent<MeshRenderer>().material = materialToRender;
        // changeMaterial and changeMaterial2 schedule each other every 0.5 seconds, and nothing
        // here cancels them, so the flashing continues until the level ends.
        Invoke("changeMaterial2", 0.5f);
    }

    public void changeMaterial2()
    {
        this.gameObject.GetComponent<MeshRenderer>().material = objectMaterial;
        Invoke("changeMaterial", 0.5f);
    }

    public void LevelFail()
    {
        gpm.mainCanvas.SetActive(true);
        gpm.GameOver();
    }

    public void Complete()
    {
        gpm.mainCanvas.SetActive(true);
        gpm.LevelComplete();
    }


}
