using UnityEngine;

/// <summary>
/// Turns its object about the vertical axis while enabled.
/// </summary>
public class rotatecam : MonoBehaviour {

	float speed = 10f;

	void Update () {
		transform.rotation = Quaternion.AngleAxis (speed * Time.deltaTime, Vector3.up) * transform.rotation;
	}
}
