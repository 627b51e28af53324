using UnityEngine;

/// <summary>
/// The parking spot, the last entry of a checkpoint system. The vehicle being driven, stopped
/// inside the trigger with its heading within parking_limit degrees of the spot's, is parked once;
/// then the next vehicle, if any is left to park, gets the controls and its checkpoint system.
/// </summary>
public class FinalParking : MonoBehaviour {

	public float parking_limit;
	public bool Helper_Enable;
	Level_Manager boss;
	bool is_parked;

	void Start () {
		boss = GameObject.FindGameObjectWithTag("Main_Boss").GetComponent<Level_Manager>();
	}

	void OnTriggerStay(Collider other){
		GameObject car = boss.cars_List [boss.current_vehicle];
		if (is_parked || other.gameObject != car) {
			return;
		}
		if (Mathf.Abs (car.GetComponent<EVP.VehicleController> ().speed) > 0.1f || Vector3.Angle (car.transform.forward, transform.forward) > parking_limit) {
			return;
		}

		is_parked = true;
		boss.cars_to_park--;
		car.GetComponent<EVP.RigidbodyPause> ().pause = true;
		boss.check_pointsList [boss.current_checkPointsystem].SetActive (false);

		if (boss.cars_to_park > 0) {
			boss.current_vehicle++;
			boss.current_checkPointsystem++;
			boss.Move_Controls_to_Next ();
		}
	}
}
