/*
 * Drives one gameplay level. On start it reads the chosen level from LevelSelection, activates
 * that level's root and sets how many cars must be parked. It then collects the level's vehicles
 * and checkpoint systems from the matching child of this transform. current_vehicle picks the car
 * that gets the steering and throttle controls and the camera, while Update waits for the park and
 * deliver counters to reach zero, then shows the license or completion panel and saves progress.
 * UI buttons call into the pause, steering and scene-loading handlers, and reward and rewind
 * events go through panelShow and the rewind recorder.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets.Utility;
using EVP;

public class Level_Manager : MonoBehaviour
{
    public bool dashboard_status;
	public AudioClip collision_sound;
	public AudioClip check_point_sound;
	public GameObject next_btn, timer_box;
	public bool show_license;
    /// <summary>
    /// Filled by SetLevel from the level's children tagged User, User1, Truck or Truck1, in child
    /// order. current_vehicle indexes it.
    /// </summary>
    public List<GameObject> cars_List;
	/// <summary>
	/// Children tagged CheckPointSystem, indexed by current_checkPointsystem. Only the entry at
	/// that index is activated here.
	/// </summary>
	public List<GameObject> check_pointsList;
    public GameObject Pause_Btn;
    public GameObject pause_menu;
    public int Play_level;
    /// <summary>
    /// Indexed by level number. activatingLevels enables only the entry equal to Play_level.
    /// </summary>
    public GameObject[] levels;

    public GameObject handBrake_Control;
    public GameObject gear_Control;
    public GameObject[] portPark;

	public GameObject button_Steer;
	public GameObject tilt_Move_Steer;
    public GameObject tilt_sensitivity;
	public GameObject wheel_Steer;
	/// <summary>
	/// panelShow treats indexes 1, 3, 4, 7 and 9 specially. Panel 5 is shown on completion, and
	/// panel 7 carries the license sprite.
	/// </summary>
	public GameObject[] panels;
    private SmoothFollow main_Camera;
    /// <summary>
    /// Update treats the level as done when this and cars_to_deliver are both zero. SetLevel sets
    /// cars_to_deliver to 0 for every level from 0 to 9.
    /// </summary>
    public int cars_to_park;
	public int cars_to_deliver ;
    public float current_timer;
    public bool start_counting;
	public bool is_level_complete;
    public GameObject dash_board_btn;

	/// <summary>
	/// Indexes 0, 1 and 2 are shown after levels 0, 3 and 6 respectively.
	/// </summary>
	public Sprite[] license;
	/// <summary>
	/// Set once the license panel is closed or was never needed. It gates the completion branch in
	/// Update.
	/// </summary>
	public bool license_disabled;

	public int current_vehicle;
	public int current_checkPointsystem;

    /// <summary>
    /// Indexed like Steer_buttons_PauseMenu: 0 to 2 are the steering modes and 3 is the audio
    /// toggle.
    /// </summary>
    public Sprite[] steer_Buttons_sprites_glow;

    public Sprite[] steer_Buttons_sprites_off;
    /// <summary>
    /// Entries 0 to 2 match the saved Steering values 0 to 2, and entry 3 is the audio toggle.
    /// </summary>
    public GameObject[] Steer_buttons_PauseMenu;
    private int current_steer;

	/// <summary>
	/// Last saved tilt sensitivity, defaulting to 1.2 when nothing is saved.
	/// </summary>
	private float tilt_Last_value;

	public int dePark_count;
    public GameObject btn_rewind;

	public bool is_collide_Traffic;
	public bool is_shield;
	public GameObject shield;
	public GameObject shield2;

    /// <summary>
    /// Preloads rewarded slot 3, but only if the ad SDK is already initialized at this point.
    /// </summary>
    void Awake()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(3);
        }
    }
    /// <summary>
    /// Touches only the first three pause-menu buttons, the steering choices, and leaves the audio
    /// button at index 3 as it is.
    /// </summary>
    public void Pause_steering_btns(bool temp)
    {
        for (int i = 0; i < 3; i++)
        {
            Steer_buttons_PauseMenu[i].gameObject.SetActive(temp);
        }
    }

    // Use this for initialization
    void Start ()
	{
        ConsoliAds.Instance.HideBanner();
		show_license = false;
		// Recording starts right away so a rewind has history. RewardedEvents stops and restarts
		// it.
		RewindManager.StartRecord();

        // The lists are recreated before SetLevel fills them, and Play_level must be set before
        // activatingLevels, which compares against the field rather than its argument.
        cars_List = new List<GameObject>();
		check_pointsList = new List<GameObject>();

        main_Camera = Camera.main.GetComponent<SmoothFollow>();
		Play_level = LevelSelection.current_level;
        activatingLevels(Play_level);
        SetLevel(Play_level);

        if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
        {
            // Shows the gameplay interstitial on entry, using slot 3.
            ConsoliAds.Instance.ShowInterstitial(3);
        }

    }

    void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps the static event from calling
        // into this object while it is disabled.
        RegisterRewardCallBack();
    }

    private void RegisterRewardCallBack()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;
    }


    void OnDisable()
    {
        UnRegisterRewardCallBack();
    }

    private void UnRegisterRewardCallBack()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoCompleted;
    }

    private void onRewardedVideoCompleted()
    {
        // isRewarded is shared with RewardedVideo and cleared before a video plays. Setting it
        // here turns any further completion event for the same video into a no-op.
        if (!PluginsInitialization.isRewarded)
        {
            GetReward();
            PluginsInitialization.isRewarded = true; // isRewarded is false, which was initialized at video play button
        }
    }

    public void GetReward()
    {
        panelShow(3);
    }

    public void NoRewardForUser()
    {
        panelShow(4);
    }

void Update ()
	{
		// Runs every frame. The next button is hidden only on level 9, the last level SetLevel
		// configures.
		if (Play_level == 9) {
			next_btn.SetActive (false);
		} else {
			next_btn.SetActive (true);
		}

		// Completion takes two frames when no license is shown. The first frame with no targets
		// left sets license_disabled, and the next frame shows panel 5, saves progress and latches
		// is_level_complete so this runs once.
		if (cars_to_deliver == 0 && cars_to_park == 0 && is_level_complete == false) {
			// Levels 0, 3 and 6 set show_license, so panel 7 is re-shown each frame until
			// license_close_btn clears the flag. Other levels show it with whatever sprite it
			// already has.
			if (show_license == true) {
				switch (Play_level) {
				case 0:
					panels [7].GetComponent<Image> ().overrideSprite = license [0];
					break;
				case 3:
					panels [7].GetComponent<Image> ().overrideSprite = license [1];
					break;
				case 6:
					panels [7].GetComponent<Image> ().overrideSprite = license [2];
					break;
				}
				panelShow (7);
			} else if (license_disabled == true) {
				panelShow (5);

                if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
                {
                    ConsoliAds.Instance.ShowInterstitial(5);
                }

                // Stores the next level as unlocked, keeping a higher value from an earlier play.
                PlayerPrefs.SetInt ("Levels", Mathf.Max (PlayerPrefs.GetInt ("Levels"), Play_level + 1));
				// Latches so the block above runs once. For example, finishing level 4 with Levels
				// at 2 saves 5, and replaying level 1 later still keeps 5.
				is_level_complete = true;
			} else if (show_license == false) {
				license_disabled = true;
			}
		}


	}

	/// <summary>
	/// Setting both flags lets the next Update take the completion branch instead of re-showing the
	/// license.
	/// </summary>
	public void license_close_btn(){
		show_license = false;
		license_disabled = true;
	}

	/// <summary>
	/// Expects a child at index level under this transform that holds the level's cars and
	/// checkpoint systems. Levels outside 0 to 9 leave the counters unchanged.
	/// </summary>
	public void SetLevel(int level)
	{
		

		switch (level) 
		{
		case 0:
			cars_to_park = 1;
			cars_to_deliver = 0;
			show_license = true;
			break;

		case 1:
			cars_to_park = 2;
			cars_to_deliver = 0;

			break;

		case 2:
			cars_to_park = 2;
			cars_to_deliver = 0;
			break;

		case 3:
			cars_to_park = 1;
			cars_to_deliver = 0;
			show_license = true;
			break;

		case 4:
			cars_to_park = 1;
			cars_to_deliver = 0;
			break;

		case 5:
			cars_to_park = 3;		
			cars_to_deliver = 0;
			break;

		case 6:
			cars_to_park = 3;		
			cars_to_deliver = 0;
			show_license = true;
			break;

		case 7:
			cars_to_park = 3; 		
			cars_to_deliver = 0;
			break;

		case 8:
			cars_to_park = 3;	
			cars_to_deliver = 0;
			break;

		case 9:
			cars_to_park = 3;	
			cars_to_deliver = 0;
			break;

		default:
			break;
		}



        // Scans direct children only. Child order decides each vehicle's and checkpoint system's
        // index in its list.
        for (int k = 0; k < transform.GetChild(level).childCount; k++) {
			
			if (transform.GetChild (level).transform.GetChild (k).CompareTag ("User") || transform.GetChild (level).transform.GetChild (k).CompareTag ("Truck1") || transform.GetChild (level).transform.GetChild (k).CompareTag("Truck") || transform.GetChild (level).transform.GetChild (k).CompareTag("User1")) {
				cars_List.Add (transform.GetChild (level).transform.GetChild (k).gameObject);
			} else if (transform.GetChild (level).transform.GetChild (k).CompareTag ("CheckPointSystem")) {
				check_pointsList.Add (transform.GetChild (level).transform.GetChild (k).gameObject);
			}
		}

		// With no tagged vehicles nothing is activated and the pause button is left as it was.
		// Otherwise check_pointsList must also have an entry at current_checkPointsystem.
		if (cars_List.Count > 0) {
			Activate_Steering_Control (cars_List [current_vehicle]);
			SetControls (cars_List [current_vehicle]);
			check_pointsList [current_checkPointsystem].SetActive (true);
			toggle_Pause (true);
		}
    }

	/// <summary>
	/// Re-applies controls, camera and checkpoint after current_vehicle or current_checkPointsystem
	/// has changed, without rescanning children or touching the pause button.
	/// </summary>
	public void Move_Controls_to_Next(){

		Activate_Steering_Control (cars_List [current_vehicle]);
		SetControls (cars_List [current_vehicle]);
		check_pointsList [current_checkPointsystem].SetActive (true);
	}

    public void Steering_Buttons(int j)
    {
        // Cases 0 to 2 save the steering mode and rebuild controls for the current car. Case 3
        // toggles audio, and cases 4 and 5 step tilt sensitivity by 0.1.
        switch (j)
        {
            case 0:
                PlayerPrefs.SetInt("Steering", 0);
                Activate_Steering_Control(cars_List[current_vehicle]);
                break;
            case 1:
                PlayerPrefs.SetInt("Steering", 1);
                Activate_Steering_Control(cars_List[current_vehicle]);
                break;
            case 2:
                PlayerPrefs.SetInt("Steering", 2);
                Activate_Steering_Control(cars_List[current_vehicle]);
                break;
            case 3:
                // Pauses or resumes all audio globally. The off sprite marks muted and the glow
                // sprite marks sound on.
                AudioListener.pause = !AudioListener.pause;

                if (AudioListener.pause)
                {
                    Steer_buttons_PauseMenu[3].GetComponent<Button>().image.overrideSprite = steer_Buttons_sprites_off[3];
                }
                else
                {
                    Steer_buttons_PauseMenu[3].GetComponent<Button>().image.overrideSprite = steer_Buttons_sprites_glow[3];
                }

                break;
            case 4:
                // Sensitivity changes only while tilt steering is active.
                if (tilt_Move_Steer.activeSelf)
                {
                    // The slider clamps to its own range, and the clamped value is what gets saved
                    // and applied. For example, 1.2 becomes 1.3 if the slider's maximum allows it.
                    tilt_sensitivity.GetComponentInChildren<Slider>().value += 0.1f;
                    PlayerPrefs.SetFloat("Tilt_Sense", tilt_sensitivity.GetComponentInChildren<Slider>().value);
                    tilt_Move_Steer.GetComponent<Tilt_Steer>().speed = tilt_sensitivity.GetComponentInChildren<Slider>().value;
                }
                break;
            case 5:
                if (tilt_Move_Steer.activeSelf)
                {
                    tilt_sensitivity.GetComponentInChildren<Slider>().value -= 0.1f;
                    PlayerPrefs.SetFloat("Tilt_Sense", tilt_sensitivity.GetComponentInChildren<Slider>().value);
                    tilt_Move_Steer.GetComponent<Tilt_Steer>().speed = tilt_sensitivity.GetComponentInChildren<Slider>().value;
                }

                break;
            default:
                break;
        }
    }

	public void Activate_Steering_Control(GameObject car){

		// All three steering objects are switched off first, then only the one for the saved
		// Steering value is enabled with car as its target. Any other saved value leaves all three
		// off and no button glowing.
		button_Steer.SetActive (false);
		wheel_Steer.SetActive (false);
		tilt_Move_Steer.SetActive (false);
		current_steer = PlayerPrefs.GetInt ("Steering", 0);

        // Length - 1 skips the last pause-menu button, the audio toggle, so its icon keeps showing
        // the mute state.
        for (int i = 0; i < Steer_buttons_PauseMenu.Length-1; i++)
        {
            Steer_buttons_PauseMenu[i].GetComponent<Button>().image.overrideSprite = steer_Buttons_sprites_off[i];
        }

		if (current_steer == 0) {

			button_Steer.GetComponent<Steer_From_buttons> ().vehicle = car;

			tilt_Move_Steer.SetActive(false);
			wheel_Steer.SetActive (false);
			button_Steer.SetActive (true);

            tilt_sensitivity.SetActive(false);

            Steer_buttons_PauseMenu[current_steer].GetComponent<Button>().image.overrideSprite = steer_Buttons_sprites_glow[current_steer];
            PlayerPrefs.SetInt ("Steering", 0);
		} else if (current_steer == 1) {
            tilt_Move_Steer.GetComponent<Tilt_Steer> ().vehicle = car;

			tilt_Move_Steer.SetActive(true);
			wheel_Steer.SetActive (false);
			button_Steer.SetActive (false);

			// Reads the saved Tilt_Sense, defaulting to 1.2 the first time.
			tilt_Last_value = PlayerPrefs.GetFloat ("Tilt_Sense", 1.2f);
			tilt_Move_Steer.GetComponent<Tilt_Steer> ().speed = tilt_Last_value;
            tilt_sensitivity.SetActive(true);

            Steer_buttons_PauseMenu[current_steer].GetComponent<Button>().image.overrideSprite = steer_Buttons_sprites_glow[current_steer];
            PlayerPrefs.SetInt ("Steering", 1);
		} else if (current_steer == 2) {

			wheel_Steer.GetComponent<EnableSteer> ().Vehicle = car;
			tilt_Move_Steer.SetActive(false);
			wheel_Steer.SetActive (true);
			button_Steer.SetActive (false);
            tilt_sensitivity.SetActive(false);

            Steer_buttons_PauseMenu[current_steer].GetComponent<Button>().image.overrideSprite = steer_Buttons_sprites_glow[current_steer];
            PlayerPrefs.SetInt ("Steering", 2);
		}

	}

    public void toggle_Pause(bool temp)
    {
        Pause_Btn.SetActive(temp);
    }

	/// <summary>
	/// User cars use the handbrake control, while User1, Truck and Truck1 use the gear control.
	/// Each branch also unpauses the car's rigidbody and points the main camera at it.
	/// </summary>
	public void SetControls(GameObject car){
		if (car.CompareTag ("User")) {

			car.SetActive (true);

			// Vehicle is assigned while the control is disabled, so it is re-enabled only after it
			// points at the new car.
			handBrake_Control.GetComponent<AcceleratewithHandBrake> ().enabled = false;
			handBrake_Control.GetComponent<AcceleratewithHandBrake> ().Vehicle = car;
			handBrake_Control.GetComponent<AcceleratewithHandBrake> ().enabled = true;
			gear_Control.SetActive (false);
			handBrake_Control.SetActive (true);
			// Only a paused rigidbody is flipped, so the car always ends up unpaused.
			if (car.GetComponent<EVP.RigidbodyPause> ().pause == true) {
				car.GetComponent<EVP.RigidbodyPause> ().pause = !car.GetComponent<EVP.RigidbodyPause> ().pause;
			}
			Camera.main.GetComponent<SmoothFollow> ().target = car.transform;
            // Cars get a closer camera (height 5, distance 10) than trucks (height 7, distance
            // 15).
            Camera.main.GetComponent<SmoothFollow>().height = 5f;
            Camera.main.GetComponent<SmoothFollow>().distance = 10f;

		} else if (car.CompareTag ("User1")) {

			car.SetActive (true);
			gear_Control.GetComponent<AccelerateControl> ().enabled = false;
			gear_Control.GetComponent<AccelerateControl> ().Vehicle = car;
			gear_Control.GetComponent<AccelerateControl> ().enabled = true;
			handBrake_Control.SetActive (false);
			gear_Control.SetActive (true);

			if (car.GetComponent<EVP.RigidbodyPause> ().pause == true) {
				car.GetComponent<EVP.RigidbodyPause> ().pause = !car.GetComponent<EVP.RigidbodyPause> ().pause;
			}
			Camera.main.GetComponent<SmoothFollow> ().target = car.transform;
            Camera.main.GetComponent<SmoothFollow>().height = 5f;
            Camera.main.GetComponent<SmoothFollow>().distance = 10f;

        } else if (car.CompareTag ("Truck") || car.CompareTag("Truck1")) {

			car.SetActive (true);
			gear_Control.GetComponent<AccelerateControl> ().enabled = false;
			gear_Control.GetComponent<AccelerateControl> ().Vehicle = car;
			gear_Control.GetComponent<AccelerateControl> ().enabled = true;
			handBrake_Control.SetActive (false);
			gear_Control.SetActive (true);

			if (car.GetComponent<EVP.RigidbodyPause> ().pause == true) {

				car.GetComponent<EVP.RigidbodyPause> ().pause = !car.GetComponent<EVP.RigidbodyPause> ().pause;
			}

			// Truck1 is handled once. The camera follows the object tagged BackBody, and the car
			// is retagged Truck so later calls take the else branch and Current_Controls treats it
			// as a gear vehicle.
			if (car.CompareTag ("Truck1")) {
				GameObject.FindGameObjectWithTag ("BackBody").GetComponent<Rigidbody> ().useGravity = false;
				Camera.main.GetComponent<SmoothFollow> ().target = GameObject.FindGameObjectWithTag ("BackBody").GetComponent<Transform> ();
                Camera.main.GetComponent<SmoothFollow>().height = 7f;
                Camera.main.GetComponent<SmoothFollow>().distance = 15f;
                car.tag = "Truck";
				GameObject.FindGameObjectWithTag ("BackBody").GetComponent<Rigidbody> ().useGravity = true;
			} else {
				// Other trucks are followed through their first child rather than the root.
				Camera.main.GetComponent<SmoothFollow> ().target = car.transform.GetChild (0).transform;
                Camera.main.GetComponent<SmoothFollow>().height = 7f;
                Camera.main.GetComponent<SmoothFollow>().distance = 15f;

			}
		}

	}

    /// <summary>
    /// Enables only levels[Play_level] and disables all others. The comparison uses the Play_level
    /// field, not index.
    /// </summary>
    private void activatingLevels(int index)
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (i == Play_level)
            {
                levels[i].SetActive(true);
            }
            else {
                levels[i].SetActive(false);
            }

        }
    }



	/// <summary>
	/// Shows or hides the throttle control for the current car and the steering object for the
	/// saved mode. A car still tagged Truck1 matches neither throttle check, though SetControls
	/// retags it to Truck.
	/// </summary>
	public void Current_Controls(bool temp){
		if (cars_List [current_vehicle].CompareTag ("User")) {
			handBrake_Control.SetActive (temp);

		}

		if (cars_List [current_vehicle].CompareTag ("User1") || cars_List [current_vehicle].CompareTag ("Truck")) {
			gear_Control.SetActive (temp);
		}

		int k = PlayerPrefs.GetInt ("Steering", 0);
		if (k == 0) {
			button_Steer.SetActive (temp);
		} else if (k == 1) {
			tilt_Move_Steer.SetActive (temp);
		} else if (k == 2) {
			wheel_Steer.SetActive (temp);
		}
	}

	/// <summary>
	/// Activates panels[index], deactivates every other panel and applies side effects. Panel 1
	/// freezes time and hides pause, 7 hides pause and the dashboard, 4 may show an interstitial,
	/// and 3 also hides the driving controls.
	/// </summary>
	public void panelShow(int index){
		for (int i = 0; i < panels.Length; i++) {
			if (i == index) {
				panels [i].SetActive (true);
				if (index == 1) {
					Time.timeScale = 0f;
					toggle_Pause (false);
				}
				if (index == 7) {
					toggle_Pause (false);
					dash_board_btn.SetActive (false);
				}

                if (index == 4 && PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
                {
                    ConsoliAds.Instance.ShowInterstitial(5);
                }

                if (index == 3) {
					toggle_Pause (false);
					Current_Controls (false);
					dash_board_btn.SetActive (false);
				}
			} else {
				panels [i].SetActive (false);


			}

		}

		// Index 9 works as resume. After the loop has hidden the other panels, time scale goes
		// back to 1 and panel 6 reopens with the pause and dashboard buttons.
		if (index == 9) {
			Time.timeScale = 1f;

			panels [6].SetActive (true);

			toggle_Pause (true);

			dash_board_btn.SetActive (true);
		}
	}

	public void Main_Buttons(int j)
    {
		// Time scale is reset first because a paused panel may have set it to 0, and that value
		// would carry into the loaded scene.
		Time.timeScale = 1f;
        switch (j)
        {
            // Case 1 loads scene 0, cases 2 and 6 reload scene 2, case 3 loads scene 1 and case 4
            // does nothing.
            case 1:
                Application.LoadLevel(0);
                break;

            case 2:
                Application.LoadLevel(2);
			Time.timeScale = 1f;
                break;

            case 3:
                Application.LoadLevel(1);
                break;

            case 4:
                break;

            case 5:
			// Advances only if the saved Levels value is at least Play_level. For example, Levels
			// 4 with Play_level 3 sets level 4 and reloads scene 2, while level 9 reloads itself;
			// a lower Levels loads nothing.
			int unlocked_level = PlayerPrefs.GetInt ("Levels");

			if (unlocked_level == Play_level) {
				if (Play_level < 9) {
					LevelSelection.current_level = Play_level + 1;
				}
				Application.LoadLevel (2);
			
			} else if (unlocked_level > Play_level) {
				if (Play_level < 9) {
					LevelSelection.current_level = Play_level + 1;
				}
				Application.LoadLevel (2);
			}
                Time.timeScale = 1f;
                break;

            case 6:
                Application.LoadLevel(2);
                break;
        }
    }

    public void RewardedVideoPlay()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(5);
        }
        // Clears isRewarded so the next completion event grants one reward. It is cleared even
        // when ads are not initialized.
        if (PluginsInitialization.isRewarded)
        {
            PluginsInitialization.isRewarded = false;
        }
    }

	/// <summary>
	/// Play stops the rewind, releases the current car's brake, sets is_shield and records again.
	/// Rewind plays back the recorded motion. Freeze stops rewind and recording, freezes all
	/// objects and hides the rewind button.
	/// </summary>
	public void RewardedEvents(string name){
		if (name == "Play") {
			RewindManager.UnfreezeAll ();
			RewindManager.StopRewind ();
            cars_List[current_vehicle].GetComponent<EVP.VehicleController>().brakeInput = 0f;
			is_shield = true;

			RewindManager.StartRecord ();
		} else if (name == "Rewind") {
			RewindManager.UnfreezeAll ();
			RewindManager.StartRewind ();
		} else if (name == "Freeze") {
			RewindManager.StopRewind ();
			RewindManager.FreezeAll ();
			RewindManager.StopRecord ();
			btn_rewind.SetActive (false);
		}
	}

}
