/*
 * Runs the main menu. On start it shows an interstitial and a banner unless ads are removed, and
 * Buttons dispatches UI clicks by string to scene loads, store links and the exit flow. Update
 * mirrors is_exit every frame, showing either the menu or the exit confirmation, and hides the
 * remove-ads button once that purchase is saved.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject menu;
	public GameObject game_exit;
	private bool is_exit;

    public GameObject btn_remove_ads;

	void Awake ()
	{
	}

	// Use this for initialization
	void Start () {
		
        if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
        {
            ConsoliAds.Instance.ShowInterstitial(0);
            ConsoliAds.Instance.ShowBanner(0);
        }
	}

    public void Buttons(string name)
    {
        if (name == "Play")
        {
            Application.LoadLevel(1);
        }

        else if (name == "MoreApss")
        {
            Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
        }

        else if (name == "RateUs")
        {
            Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        }

        else if (name == "Close")
        {
            // just to bypass the below check
        }
        
        else if (name == "Exit")
        {
            if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
            {
                ConsoliAds.Instance.ShowInterstitial(1);
            }
			// Exit only sets the flag, and Update swaps the panels on the next frame. Yes then
			// quits, while No restores the menu.
			is_exit = true;
        }

		else if (name == "Yes") {
			Application.Quit ();
		}

		else if (name == "No") {
			is_exit = false;
		}

        else if (name == "Feedback")
        {
            Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        }
    }

    // Update is called once per frame
    void Update () {
		if (is_exit == true) {
			menu.SetActive (false);
			game_exit.SetActive (true);
		} else {
			menu.SetActive (true);
			game_exit.SetActive (false);
		}

        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            btn_remove_ads.SetActive(false);
        }
	}
}
