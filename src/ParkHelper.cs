/*
 * Trigger zone under a FinalParking parent. While Helper_Enable is true, a User, User1 or Truck
 * car adds 10 to the parent's parking_limit on entering and subtracts 10 on leaving.
 */
using UnityEngine;

public class ParkHelper : MonoBehaviour {

	FinalParking limit_boss;

	// Use this for initialization
	void Start () {

		limit_boss = transform.parent.GetComponent <FinalParking>();

	}

	void OnTriggerEnter(Collider other){

		if (other.CompareTag ("User") || other.CompareTag ("Truck") || other.CompareTag("User1")) {

			if (limit_boss.Helper_Enable ) {
				limit_boss.parking_limit += 10f;
			}
		}
	}

	void OnTriggerExit(Collider other){
		if (other.CompareTag ("User") || other.CompareTag ("Truck") || other.CompareTag("User1")) {

			if (limit_boss.Helper_Enable) {
				limit_boss.parking_limit -= 10f;
			}
		}

	}

	// Update is called once per frame
	void Update () {
	
	}
}
