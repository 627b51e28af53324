/*
 * Places the main camera's SmoothFollow on the current vehicle,
 * Level_Manager.cars_List[current_vehicle], and sets its height and distance by the vehicle's tag.
 * It also shows and hides Dash_Board, flipping Level_Manager.dashboard_status each time so the
 * flag matches the board. camera_location(x) first leaves the dashboard, then sets the target,
 * then applies view x. Views 1 to 3 set angles 0, 90 and -90, view 4 looks from angle 180, and
 * view 5 restores the tag defaults.
 */
using UnityEngine;

public class Camera_locations : MonoBehaviour {

    public GameObject Dash_Board;
    Level_Manager boss_Con;
    float last_distance;

	// Use this for initialization
	void Start () {
        boss_Con = GameObject.FindGameObjectWithTag("Main_Boss").GetComponent<Level_Manager>();
        last_distance = Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance;
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// User and User1 get height 5 and distance 10, Truck and Truck1 get 7 and 15, and any other
    /// tag keeps the current values; the target is left as it is.
    /// </summary>
    void Reset_Location()
    {
        if (boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("User") || boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("User1"))
        {
            
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 5f;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 10f;
        }
        else if (boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("Truck") || boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("Truck1"))
        {
            
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 7f;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 15f;
        }

    }

    /// <summary>
    /// The dashboard button: shows Dash_Board and flips dashboard_status only when it was hidden,
    /// so the flag stays in step with it; any camera_location view leaves it again.
    /// </summary>
    public void dashboard_view()
    {
        if (!Dash_Board.activeSelf)
        {
            Dash_Board.SetActive(true);
            boss_Con.dashboard_status = !boss_Con.dashboard_status;
        }
    }

    public void camera_location(int x)
    {

        #region Dashboard
        // The flag is flipped, not set to false, so it stays correct only if it matched the board
        // before this call.
        if (Dash_Board.activeSelf)
        {
            Dash_Board.SetActive(false);
            boss_Con.dashboard_status = !boss_Con.dashboard_status;
               
           
        }
        #endregion

        if (boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("User") || boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("User1"))
        {
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = boss_Con.cars_List[boss_Con.current_vehicle].transform;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 5f;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 10f;
        }
        else if (boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("Truck"))
        {
            // Any object tagged BackBody is followed in preference to the truck itself.
            if (GameObject.FindGameObjectWithTag("BackBody"))
                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = GameObject.FindGameObjectWithTag("BackBody").GetComponent<Transform>();
            else
                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = boss_Con.cars_List[boss_Con.current_vehicle].transform;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 7f;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 15f;
        }
        // Used only by view 4: 10 for User and User1, 20 for Truck and Truck1, 0 for other tags.
        // For example, a reversing Truck ends at angle 180 and distance 20.
        int dist = 0;
        if (boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("User") || boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("User1"))
        {
            dist = 10;
        }
        if (boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("Truck") || boss_Con.cars_List[boss_Con.current_vehicle].CompareTag("Truck1"))
        {
            dist = 20;
        }

        // Views 1 to 3 replace the tag-based distance with 15 for every vehicle. Any x outside 1
        // to 5 only leaves the dashboard and sets the target.
        if (x == 1)
        {
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().angle = 0f;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 15f;
        }
        else if(x == 2)
        {
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().angle = 90f;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 15f;
        }
        else if( x == 3)
        {
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().angle = -90f;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 15f;
        }

        if (x == 4)
        {
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().angle = 180f;
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = dist;
        }
        else if (x == 5)
        {
            // Restores the distance that view 4 changed; angle 0 brings the camera back behind the
            // vehicle.
            Reset_Location();
            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().angle = 0f;
        }
    }

}
