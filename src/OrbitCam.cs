/*
 * Orbits the camera around target. While the primary mouse button is held, joystick axes add to
 * angular velocities. Each LateUpdate those velocities rotate the view and then decay, and the
 * camera is placed distance units back along its rotated view direction.
 */
using UnityEngine; 

public class OrbitCam: MonoBehaviour {
	public  Transform target;
	public float distance = 5.0f;
	public float xSpeed = 120.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20.0f;
	public float yMaxLimit = 80.0f;
	public float distanceMin = .5f; public float distanceMax = 15f; public float smoothTime = 2f;
	
	public float smoothFactor = 0.02f; float rotationYAxis = 0.0f; float rotationXAxis = 0.0f; float velocityX = 0.0f; float velocityY = 0.0f;

	void Start() {
		Vector3 angles = transform.eulerAngles;
		rotationYAxis = angles.y;
		rotationXAxis = angles.x;

		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
		{GetComponent<Rigidbody>().freezeRotation = true;}
	}

	void LateUpdate() {
		if (target) {
			if (Input.GetMouseButton(0)) {
				velocityX += xSpeed * CnControls.CnInputManager.GetAxis ("Horizontal") * smoothFactor;
				velocityY += ySpeed * CnControls.CnInputManager.GetAxis ("Vertical") * smoothFactor;
			}

			rotationYAxis += velocityX;
			rotationXAxis -= velocityY;
			rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);

			Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
			Vector3 position = rotation * negDistance + target.position;

			transform.rotation = rotation;
			transform.position = position;

			// Each frame the velocity moves toward 0 by deltaTime × smoothTime. At 0.02 s per
			// frame and smoothTime 2, it keeps 96% of its value per frame, so rotation glides to a
			// stop.
			velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
			velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);
		}
	}

	/// <summary>
	/// Shifts the angle by 360 at most once, then clamps it. For example, 370 becomes 10, which
	/// stays within −20 to 80.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
