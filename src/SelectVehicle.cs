using UnityEngine;

/// <summary>
/// Shows one car model based on the character chosen in MainMenu.
/// </summary>
public class SelectVehicle : MonoBehaviour {

    public GameObject largeCar;
    public GameObject smallCar;

    // Use this for initialization
    void Start () {
        // Only 1 selects the large car. Every other value selects the small one.
        if (GameConstants.activeCharacter == 1)
        {
            largeCar.SetActive(true);
            smallCar.SetActive(false);
        }else
        {
            largeCar.SetActive(false);
            smallCar.SetActive(true);
        }
	
	}
	
	// Update is called once per frame
	void Update () {
    }
}
