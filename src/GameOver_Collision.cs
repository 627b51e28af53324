/*
 * Handles the game-over hit and the timed shield for the current car. Start finds the
 * Level_Manager on the Main_Boss object and arms is_collide_Traffic. A hit from a layer-8 object
 * brakes the car, shows panel 2 and the rewind button, then clears the flag so only one hit
 * counts. While is_shield is set, Update runs a ten-second countdown and re-arms collisions when
 * it ends.
 */
using UnityEngine;

public class GameOver_Collision : MonoBehaviour {

	GameObject main_boss;

	Level_Manager boss;
	GameObject shield;
	float rewind_play_timer=10;


	void Start()
	{

		if (PluginsInitialization.isPluginInitialized)
		{
			if (!PluginsInitialization.isRemoveAds)
				ConsoliAds.Instance.ShowInterstitial (5);
		}


		main_boss = GameObject.FindGameObjectWithTag ("Main_Boss");
		boss = main_boss.GetComponent<Level_Manager>();
		boss.is_collide_Traffic = true;
		shield = boss.shield;

	}
		void OnCollisionEnter(Collision other)
		{
			
			if (boss.is_collide_Traffic)
			{
				if (other.gameObject.layer == 8) {
	
				Camera.main.GetComponent<AudioSource> ().PlayOneShot(boss.collision_sound);
				boss.cars_List [boss.current_vehicle].GetComponent<EVP.VehicleController> ().brakeInput = 1;
				boss.panelShow (2);

				boss.btn_rewind.gameObject.SetActive (true);

				boss.is_collide_Traffic = false;
				
			}

			}

		}

		void Update()
		{


					if (boss.is_shield) {
			
							// This is only exactly 10 on the first frame, before any time is
							// subtracted, so this setup runs once per countdown.
							if (rewind_play_timer == 10) {
			
									shield.SetActive (true);
									boss.panelShow (9);
									boss.Current_Controls (true);
							}
				
							rewind_play_timer -= Time.deltaTime;
				
							// Maps the 10-to-0 countdown onto a fill of 1 to 0, so 4 seconds left
							// gives 0.4.
							boss.shield2.GetComponent <UnityEngine.UI.Image> ().fillAmount = rewind_play_timer * .1f;
				
							if (rewind_play_timer <= 0) {
				
									boss.is_collide_Traffic = true;
									rewind_play_timer = 10;
									boss.is_shield = false;
									boss.shield.SetActive (false);
									boss.shield2.GetComponent <UnityEngine.UI.Image> ().fillAmount = 1;
							}
					}



		}



}
