using UnityEngine;

/// <summary>
/// The left and right steer buttons: held, they turn the vehicle to full lock; let go, straight.
/// </summary>
public class Steer_From_buttons : MonoBehaviour {

	public GameObject vehicle;

	public void Left () {
		vehicle.GetComponent<EVP.VehicleController> ().steerInput = -1f;
	}

	public void Right () {
		vehicle.GetComponent<EVP.VehicleController> ().steerInput = 1f;
	}

	public void Release () {
		vehicle.GetComponent<EVP.VehicleController> ().steerInput = 0f;
	}
}
