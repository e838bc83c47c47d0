using System;

[UnityEngine.AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCSharp : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform target;

    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;



    // Update is where most of the actual movement work is done
    private void LateUpdate()
    {
        if (!target)
        {
            return;
        }

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        // The desired height is target height plus height.
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis - used damping Lerp function to do this
        currentRotationAngle = UnityEngine.Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * UnityEngine.Time.deltaTime);

        currentHeight = UnityEngine.Mathf.Lerp(currentHeight, wantedHeight, heightDamping * UnityEngine.Time.deltaTime);

        // Convert the angle into a rotation
        UnityEngine.Quaternion currentRotation = UnityEngine.Quaternion.Euler(0, currentRotationAngle, 0);

        // SET THE POSITION FIRST (Used to Set the rotation first but changed it)
        transform.position = target.position;

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position -= currentRotation * UnityEngine.Vector3.forward * distance;


        // Set the height of the camera
        transform.position = new UnityEngine.Vector3(transform.position.x, currentHeight, transform.position.z);

        // ROTATE THE CAMERA THIRD SO IT LOOKS AT WHAT IT'S FOLLOWING
        transform.LookAt(target);
    }
}
