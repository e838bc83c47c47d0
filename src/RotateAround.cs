using UnityEngine;

/// <summary>
/// Orbits the target's start position around the world Y axis.
/// </summary>
public class RotateAround : MonoBehaviour {

    public GameObject target;
    public float speedMod = 10.0f;
    private Vector3 point;

	// Use this for initialization
	void Start () {
        // The pivot is captured once, so later movement of target is ignored.
        point = target.transform.position;

        transform.LookAt(point);
	}
	
	// Update is called once per frame
	void Update () {
        // Example: speedMod 10 gives 200 degrees per second.
        transform.RotateAround(point, new Vector3(0.0f, 1.0f, 0.0f), 20 * Time.deltaTime * speedMod);
    }
}
