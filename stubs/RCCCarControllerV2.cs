// Replacement for the car-controller package's RCCCarControllerV2 and RCCCarCamera: only the
// members the scripts call. It drives nothing; speed is read off the car's Rigidbody.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public WheelCollider RearLeftWheelCollider;
	public WheelCollider RearRightWheelCollider;
	// km/h, worked out each frame from the Rigidbody's velocity.
	public float speed;

	void Update()
	{
		speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
	}
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}
