using UnityEngine;

/// <summary>
/// One route gate. self records whether it has been passed and is kept in the rewind buffer.
/// </summary>
public class CheckPoint : MonoBehaviour { 

    public bool self;
    public bool is_enable;
    int slot;
    Level_Manager boss;
    // Use this for initialization
    void Start () {
        RewindManager.StartRecord();
        self = false;
        slot = transform.GetSiblingIndex();
        boss = GameObject.FindGameObjectWithTag("Main_Boss").GetComponent<Level_Manager>();
    }
	
	// Update is called once per frame
	void Update () {

        // While recording, the gate's own slot takes the live state; during rewind it is read back.
        if (!RewindManager.RewindStarted)
        {
            RewindManager.MyRewindBool[slot] = self;
        }
        else
        {
            self = RewindManager.MyRewindBool[slot];
        }

    }

    public void ChangeTexture(Texture next)
    {
        GetComponent<MeshRenderer>().material.mainTexture = next;
    }


    void OnTriggerEnter(Collider other)
    {
        if ((other.CompareTag("User") || other.CompareTag("Truck")) || other.CompareTag("User1"))
        {
            // Only the gate enabled by CheckPointManager reacts to a vehicle.
            if (is_enable)
            {
                // Moving the gate far away hides it without disabling it, so Update keeps syncing
                // self with the rewind buffer.
                this.transform.position = new Vector3(1000,1000,1000);
                Camera.main.GetComponent<AudioSource>().PlayOneShot(boss.check_point_sound, 0.2f);
                self = true;

            }
        }
    }
}
