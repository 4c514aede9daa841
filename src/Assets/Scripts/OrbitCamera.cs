/*
 * Orbits the camera around a target at the offset captured in Start. The horizontal input axis
 * adds to a yaw angle in degrees.
 */
using UnityEngine;

public class OrbitCamera : MonoBehaviour {
	[SerializeField] Transform target;
	float _rotY;
	Vector3 _offset;

	// Use this for initialization
	void Start () {
		_offset = target.position - transform.position;

	}

	void LateUpdate () {
		float horizontal = CnControls.CnInputManager.GetAxis ("Horizontal");
		if (horizontal != 0) {
			_rotY += horizontal;
		}

		Quaternion rotation = Quaternion.Euler (0, _rotY, 0);
		// Rotates the starting offset about the world Y axis. With _rotY at 90, the camera swings
		// a quarter turn around the target.
		transform.position = target.position - (rotation * _offset);
		transform.LookAt (target);
	}
}
