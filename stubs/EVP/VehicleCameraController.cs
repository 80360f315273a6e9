// Stand-in for the vehicle package's camera controller, which no registry serves: an empty component on
// the main camera, which the fail flow disables.
using UnityEngine;

namespace EVP {
	public class VehicleCameraController : MonoBehaviour {
	}
}
