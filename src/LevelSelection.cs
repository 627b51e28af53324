/*
 * Level menu that reads the highest unlocked level from the "Levels" key, hides lock icons up to
 * it, and loads scene 2 with the choice in static current_level.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {


	public GameObject[] sprite_arry;

	int level;
	int allowed_level;
	public static int current_level;
	public int level_index;
	void Awake()
	{

	}
	void Start () {

		level = PlayerPrefs.GetInt ("Levels", 0);
		current_level = level;
		allowed_level = level;
		Lock_icon ();

		if (PluginsInitialization.isPluginInitialized)
		{
			if (!PluginsInitialization.isRemoveAds)
			{
				ConsoliAds.Instance.ShowInterstitial(2);
				ConsoliAds.Instance.HideBanner();
			}
		}
	}

	public void LevelButtons(int j)
	{				
		level_index = j;
	}

	void Lock_icon()
	{
		// With Levels at 2, icons 0 to 2 are hidden and the rest are shown.
		for (int i = 0; i <= sprite_arry.Length-1; i++)
		{
			if(i <= allowed_level)
			{
				sprite_arry[i].SetActive(false);
			}
			else
			{
				sprite_arry[i].SetActive(true);
			}

		}

	}
	public void SelectButton()
	{
		// Indexes above the unlocked level do nothing, and level_index stays 0 until a button sets
		// it.
		if(level_index <= level)
		{
			current_level = level_index;
			Application.LoadLevel(2);
		}
		else
		{
		}
	}

	public void BackButton()
	{
		Application.LoadLevel(0);
	}
	void Update () {
	
	}
}
