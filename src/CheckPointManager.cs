/*
 * Leads the player through checkPoints in order. It enables only the current gate, gives it the
 * next texture, shows its first child and turns the vehicle's Arrow child toward it. When that
 * gate's CheckPoint.self turns true, it moves to the next gate. Reaching the last index sets
 * level_succeed. Progress is recorded in RewindManager.MyRewindFloat[0] each frame and read back
 * while rewinding, so a rewind also takes progress back.
 */
using UnityEngine;

public class CheckPointManager : MonoBehaviour {

    public Texture next;
    public GameObject[] checkPoints;
    /// <summary>
    /// Kept as a float to fit the rewind slot and cast to int for every array index.
    /// </summary>
    public float currentCheckPoint;
    Level_Manager boss;
    GameObject arrow;

    public bool level_succeed;
	// Use this for initialization
	void Start () {
        currentCheckPoint = 0f;
        boss = GameObject.FindGameObjectWithTag("Main_Boss").GetComponent<Level_Manager>();
        EnableCheckPoint();
	    
	}

    void EnableCheckPoint()
    {

        checkPoints[(int) currentCheckPoint].GetComponent<CheckPoint>().is_enable = true;
        checkPoints[(int)currentCheckPoint].GetComponent<CheckPoint>().ChangeTexture(next);
        checkPoints[(int)currentCheckPoint].transform.GetChild(0).gameObject.SetActive(true);

        if (boss.cars_List[boss.current_vehicle].transform.Find("Arrow"))
        {
            arrow = boss.cars_List[boss.current_vehicle].transform.Find("Arrow").gameObject;
            arrow.SetActive(true);
            arrow.transform.LookAt(checkPoints[(int)currentCheckPoint].transform);
        }

    }

    // Update is called once per frame
    void Update () {

        if (!RewindManager.RewindStarted)
        {
            RewindManager.MyRewindFloat[0] = currentCheckPoint;
        }
        else
        {
            currentCheckPoint = RewindManager.MyRewindFloat[0];
        }
        

        if (arrow)
            arrow.transform.LookAt(checkPoints[(int)currentCheckPoint].transform);

        // For example, with 4 gates the indexes run from 0 to 3, and advancing happens only while
        // the index is below 3.
        if (currentCheckPoint < checkPoints.Length - 1)
        {
            if (!(checkPoints[(int)currentCheckPoint].GetComponent<CheckPoint>().self))
            {
            }
            else
            {
                currentCheckPoint += 1;
                
                // The last entry is never enabled. Reaching its index is itself the finish, and on
                // the next frame the branch below sets level_succeed.
                if (currentCheckPoint == checkPoints.Length-1)
                    return;

                if (currentCheckPoint < checkPoints.Length)
                    EnableCheckPoint();
            }
        }
        else if (currentCheckPoint == checkPoints.Length - 1 && !level_succeed)
        {
            level_succeed = true;
        }   
        

    }


}
