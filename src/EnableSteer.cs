/*
 * Each frame copies the SteeringWheel's clamped value into the vehicle's steerInput. It shows
 * truck_steering on this Image while the vehicle is tagged Truck and the default sprite otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableSteer : MonoBehaviour
{

    SteeringWheel steering;
    public GameObject Vehicle;
    public Sprite truck_steering;
    // Use this for initialization
    void Start()
    {
        steering = this.GetComponent<SteeringWheel>();
    }

    // Update is called once per frame
    void Update()
    {
        // Written every frame, so the wheel's value replaces steer values written earlier by other
        // scripts.
        Vehicle.GetComponent<EVP.VehicleController>().steerInput = steering.GetClampedValue();

        if (Vehicle.CompareTag("Truck"))
        {
            this.gameObject.GetComponent<Image>().overrideSprite = truck_steering;

        }
        else
        {
            this.gameObject.GetComponent<Image>().overrideSprite = null;
        }


    }
}
