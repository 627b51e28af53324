using UnityEngine;

/// <summary>
/// Steers the vehicle from the device's sideways tilt times speed, the saved tilt sensitivity,
/// kept within the -1 to 1 that the other controls use for full lock.
/// </summary>
public class Tilt_Steer : MonoBehaviour {

	public GameObject vehicle;
	public float speed;

	void Update () {
		vehicle.GetComponent<EVP.VehicleController> ().steerInput = Mathf.Clamp (Input.acceleration.x * speed, -1f, 1f);
	}
}
