using UnityEngine;

public class Navigating_Arrow : MonoBehaviour {

	CheckPointManager current_checkPoints;
	private int length ;

	private int counter ;


	// Use this for initialization
	void Start () {
		// Stores the number of checkpoints and resets the position counter.
		current_checkPoints = FindObjectOfType<CheckPointManager> ();
		length = current_checkPoints.checkPoints.Length;
		counter = 0;	
	}


	// Update is called once per frame
	void Update () {
	}
}
