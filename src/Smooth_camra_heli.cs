using UnityEngine;

public class Smooth_camra_heli : MonoBehaviour {

	[SerializeField] private Transform target;
	[SerializeField] private float rotationDamping;
	[SerializeField] private float heightDamping;
	[SerializeField] private float distance = 10.0f;
	[SerializeField] private float height = 5.0f;
	
	void Start ()
	{
		
	}

	/// <summary>
	/// LateUpdate runs after the target has moved this frame. Only its yaw is followed, so the
	/// helicopter's pitch and roll never tilt the camera.
	/// </summary>
	void LateUpdate () 
	{
		if (!target)
			return;

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		// Damping times frame time is the lerp fraction, capped at 1; zero damping freezes that
		// axis.
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
	}
}
