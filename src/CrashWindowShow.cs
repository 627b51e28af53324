/*
 * Fills clock_show at 0.2 per second, so it is full after 5 seconds. At that point it calls
 * Level_Manager.panelShow(4), and is_crashed stops any further call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrashWindowShow : MonoBehaviour {

    public Image clock_show;
    public float rewind_timer;
    public bool is_crashed;
    void Awake()
    {
        rewind_timer = 0f;
        is_crashed = true;
    }

    /// <summary>
    /// Restarts the fill each time the object is enabled, but is_crashed is set true only in Awake.
    /// </summary>
    void OnEnable()
    {
        rewind_timer = 0f;
    }
	
    void Update()
    {
        if (is_crashed)
        {
            rewind_timer += Time.deltaTime * 0.2f;
            clock_show.fillAmount = rewind_timer;

            if (rewind_timer >= 1f)
            {
                GameObject.FindWithTag("Main_Boss").GetComponent<Level_Manager>().panelShow(4);
                is_crashed = false;
            }
        }
    }
    
}
