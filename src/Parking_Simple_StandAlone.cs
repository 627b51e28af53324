using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class Parking_Simple_StandAlone : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
