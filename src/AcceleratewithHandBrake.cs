/*
 * Passes on-screen driving controls to the EVP.VehicleController on Vehicle by writing its
 * throttle, brake, handbrake and steer inputs, and each frame watches that controller to detect
 * reversing. When reversing starts it shows the Reverse object and either moves the camera to view
 * 4 of Camera_locations or, while Level_Manager.dashboard_status is on, shows BackMirror instead.
 * When reversing stops it undoes this, using view 5 to restore the camera. Start must find objects
 * tagged Camera_Boss and Main_Boss before Update runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcceleratewithHandBrake : MonoBehaviour {

    public GameObject Vehicle;

    public Button handBrake_button;
    SteeringWheel steering;
    public Sprite handBrake_sprite;
    private Level_Manager boss;
    private Camera_locations camera_location_dealer;
    /// <summary>
    /// True from the first reversing frame until the first frame after reversing stops, so the
    /// restore branch runs once per reversing spell.
    /// </summary>
    private bool is_reverse;
    /// <summary>
    /// Keeps camera_location(4) from being called on every frame of a single reversing spell.
    /// </summary>
    private bool once_Cam_switch;

    

   void Start()
   {

        camera_location_dealer = GameObject.FindGameObjectWithTag("Camera_Boss").GetComponent<Camera_locations>();
        is_reverse = false;
        once_Cam_switch = false;

        boss = GameObject.FindGameObjectWithTag("Main_Boss").GetComponent<Level_Manager>();

   }



    /// <summary>
    /// Does nothing when the vehicle has no child named Brake.
    /// </summary>
    public void brakeLight(bool temp)
    {
        if (Vehicle.transform.Find("Brake"))
        {
            Vehicle.transform.Find("Brake").gameObject.SetActive(temp);
        }

    }

    void Update()
    {
        // Reversing means a negative speed with speedAngle below -170, so the car is moving
        // backwards and almost straight.
        if (Vehicle.GetComponent<EVP.VehicleController>().speed < 0f && Vehicle.GetComponent<EVP.VehicleController>().speedAngle < -170f)
        {
            if (!once_Cam_switch && !boss.dashboard_status) { camera_location_dealer.camera_location(4); }
            is_reverse = true;
            once_Cam_switch = true;

            if (boss.dashboard_status)
            {
                Vehicle.transform.Find("BackMirror").gameObject.SetActive(true);
            }


            if (Vehicle.transform.Find("Reverse"))
            {
                Vehicle.transform.Find("Reverse").gameObject.SetActive(true);
            }

        }
        else if(is_reverse)
        {
            if (Vehicle.transform.Find("Reverse"))
            {
                Vehicle.transform.Find("Reverse").gameObject.SetActive(false);
            }


            if (!boss.dashboard_status) { camera_location_dealer.camera_location(5);
                Vehicle.transform.Find("BackMirror").gameObject.SetActive(false);
            }
            if (boss.dashboard_status)
            {
                Vehicle.transform.Find("BackMirror").gameObject.SetActive(false);
            }
            is_reverse = false;
            once_Cam_switch = false;
        }

    }


    /// <summary>
    /// Passing 1 engages the handbrake and shows the pressed sprite; any other value releases it
    /// and clears the override so the button shows its normal image.
    /// </summary>
    public void HandBrake(int f)
    {
        if (f == 1)
        {
            handBrake_button.image.overrideSprite = handBrake_sprite;
            Vehicle.GetComponent<EVP.VehicleController>().handbrakeInput = 1f;
        }
        else
        {
            handBrake_button.image.overrideSprite = null;
            Vehicle.GetComponent<EVP.VehicleController>().handbrakeInput = 0f;
        }
    }

    public void Accelerate()
    {
        Vehicle.GetComponent<EVP.VehicleController>().throttleInput = 1f;
    }

    public void Remove_Acceleration()
    {
        Vehicle.GetComponent<EVP.VehicleController>().throttleInput = 0f;
    }

    public void Remove_Brake()
    {
        Vehicle.GetComponent<EVP.VehicleController>().brakeInput = 0f;
    }

    /// <summary>
    /// brakeInput ends at 0 and throttleInput at -1 once this returns.
    /// </summary>
    public void Reverse()
    {
        Vehicle.GetComponent<EVP.VehicleController>().brakeInput = 1f;
        Vehicle.GetComponent<EVP.VehicleController>().brakeInput = 0f;
        Vehicle.GetComponent<EVP.VehicleController>().throttleInput = -1f;
    }

    public void Right()
    {
        Vehicle.GetComponent<EVP.VehicleController>().steerInput = 1f;
    }
    public void Left()
    {
        Vehicle.GetComponent<EVP.VehicleController>().steerInput = -1f;
    }

    public void Straigth()
    {
        Vehicle.GetComponent<EVP.VehicleController>().steerInput = 0f;
    }

    /// <summary>
    /// val goes to the controller as given, while Right, Left and Straigth write fixed values of 1,
    /// -1 and 0.
    /// </summary>
    public void inputSteer(float val)
    {
        Vehicle.GetComponent<EVP.VehicleController>().steerInput = val;  
    }

}
