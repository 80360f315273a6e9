// Stand-in for the vehicle package's input script, which no registry serves: each frame it sets the
// car's velocity from the driving buttons' flags, or from the device's tilt once tilt steering is
// chosen. No engine model, gears or wheels.
using UnityEngine;

public class BasicInput : MonoBehaviour {
	public static bool israce, isreverse, isleft, isright, istilt;
	const float speed = 10f;

	void Update () {
		Rigidbody body = GetComponent<Rigidbody> ();
		if (body.isKinematic) {
			return;
		}
		float forward = (israce ? speed : 0f) - (isreverse ? speed : 0f);
		float sideways = istilt ? Input.acceleration.x * speed : (isright ? speed : 0f) - (isleft ? speed : 0f);
		body.velocity = new Vector3 (sideways, 0f, forward);
	}

	// Stops the car and sets it upright where it stands.
	public void ResetVehicle () {
		GetComponent<Rigidbody> ().velocity = new Vector3 ();
		transform.rotation = Quaternion.identity;
	}
}
