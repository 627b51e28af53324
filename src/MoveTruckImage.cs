/*
 * Acts as a loading-screen timer that adds 0.01 per frame, so after about 121 frames it loads the
 * GamePlay scene asynchronously. is_change ensures the load starts only once.
 */
using UnityEngine;
using System.Collections;

public class MoveTruckImage : MonoBehaviour {

	private Animator anim;

	private bool is_change;
	private float my_time;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();

		my_time = 0;
		is_change = false;
	}

	IEnumerator sceneChange()
	{
		AsyncOperation async = Application.LoadLevelAsync ("GamePlay");
		yield return async;
	}
	
	// Update is called once per frame
	void Update ()
	{
		my_time += 0.01f;

		if (my_time > 1.2f && is_change == false) {
			StartCoroutine (sceneChange ());
			is_change = true;
		}
	}
}
