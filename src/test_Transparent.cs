/*
 * Each physics step casts a 10-unit ray forward from this object and moves the main camera's
 * SmoothFollow in or out. If the ray hits an object tagged "User", the camera sits at distance 10
 * and height 5. If it hits anything else, the camera closes to distance 5 and height 3. If nothing
 * is hit, the camera keeps its last setting.
 */
using UnityEngine;

public class test_Transparent : MonoBehaviour
{
    bool less_distance;
    // Use this for initialization
    void Start()
    {
        less_distance = false;
    }


    private Ray detection_Ray;
    private RaycastHit Player_info;
    void SendRayCast()
    {
        if (Physics.Raycast(transform.position, transform.forward, out Player_info, 10f))
        {
            // The drawn line is 15 long, but the cast only reaches 10, so the red line overshoots
            // the tested range.
            Debug.DrawRay(this.transform.position, this.transform.forward * 15, Color.red);

            if (Player_info.transform.CompareTag("User"))
            {

                less_distance = false;
                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 10.0f;
                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 5;

            }
            else
            {
                Debug.Log("not the Car");
                less_distance = true;
            }


            if (less_distance)
            {
                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 5.0f;
                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 3;
            }
        }
    }
    private void FixedUpdate()
    {
        SendRayCast();
    }
}
