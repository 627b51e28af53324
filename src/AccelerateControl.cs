/*
 * Turns UI button presses into driving input for a vehicle's VehicleController and switches it
 * between forward and reverse gear. Start finds the camera controller and level manager by tag,
 * which ChangeGear later uses. ChangeGear flips a flag that Accelerate reads to pick the throttle
 * sign, and updates the button sprite, a "Reverse" child and either the camera or a "BackMirror"
 * child. Press and release methods set throttle or brake, then reset it to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class AccelerateControl : MonoBehaviour
{
    Camera_locations camera_location_dealer;
    public GameObject Vehicle;
    public Button gear_button;
    private Level_Manager boss;
    public Sprite gear_sprite;
    /// <summary>
    /// Starts false, meaning forward gear; true means reverse.
    /// </summary>
    bool gear_status;
    // Start is called before the first frame update
    void Start()
    {
        camera_location_dealer = GameObject.FindGameObjectWithTag("Camera_Boss").GetComponent<Camera_locations>();
        boss = GameObject.FindGameObjectWithTag("Main_Boss").GetComponent<Level_Manager>();
    }

    public void brakeLight(bool temp)
    {
        // Vehicles with no "Brake" child are skipped, so the light is optional.
        if(Vehicle.transform.Find("Brake"))
        {
            Vehicle.transform.Find("Brake").gameObject.SetActive(temp);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ChangeGear()
    {
        gear_status = !gear_status;
        if(gear_status == false)
        {
            gear_button.image.overrideSprite = null;
            if(Vehicle.transform.Find("Reverse"))
            {
                Vehicle.transform.Find("Reverse").gameObject.SetActive(false);
            }
            // Without the dashboard view the camera is moved; with it, the back mirror is hidden
            // instead.
            if(boss.dashboard_status == false)
            {
                camera_location_dealer.camera_location(5);
            }
            if(boss.dashboard_status == true)
            {
                Vehicle.transform.Find("BackMirror").gameObject.SetActive(false);
            }
        }
        else
        {
            gear_button.image.overrideSprite = gear_sprite;
            if(Vehicle.transform.Find("Reverse"))
            {
                Vehicle.transform.Find("Reverse").gameObject.SetActive(true);
            }
            if(boss.dashboard_status == false)
            {
                camera_location_dealer.camera_location(4);
            }
            if(boss.dashboard_status==true)
            {
                Vehicle.transform.Find("BackMirror").gameObject.SetActive(true);
            }
        }
    }
    public void Accelerate()
    {
        // Forward gives +1 throttle and reverse gives -1, so one accelerate button also drives
        // backward.
        if (gear_status == false)
            Vehicle.GetComponent<VehicleController>().throttleInput = 1;
        else
            Vehicle.GetComponent<VehicleController>().throttleInput = -1;
        
    }
    public void Remove_Acceleration()
    {
        Vehicle.GetComponent<VehicleController>().throttleInput = 0;
    }

    public void Brake()
    {
        Vehicle.GetComponent<VehicleController>().brakeInput = 1;
    }

    public void Remove_Brake()
    {
        Vehicle.GetComponent<VehicleController>().brakeInput = 0;
    }
    /// <summary>
    /// Sets reverse throttle directly without changing gear_status, the sprite or the reverse
    /// light.
    /// </summary>
    public void Reverse()
    {
        Vehicle.GetComponent<VehicleController>().throttleInput = -1;

    }

}
