using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a new launch of a fresh install, on the main menu.</summary>
public abstract class GameTest
{
	protected GameTest() { Host.Launch(); }

	protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
	protected static List<string> Ads { get { return ConsoliAds.Instance.asked; } }
	protected static Level_Manager Boss { get { return GameObject.FindWithTag("Main_Boss").GetComponent<Level_Manager>(); } }
	protected static GameObject Car { get { return Boss.cars_List[Boss.current_vehicle]; } }
	protected static EVP.VehicleController Drive { get { return Car.GetComponent<EVP.VehicleController>(); } }
	protected static UnityStandardAssets.Utility.SmoothFollow View { get { return Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>(); } }

	/// <summary>Consent given on the main menu, so the ad SDK is initialized.</summary>
	protected static void AdsOn() { Find<UserConsent>().Ok(); }

	/// <summary>The play scene loaded for the level, after its first frame.</summary>
	protected static Level_Manager Play(int level)
	{
		LevelSelection.current_level = level;
		Host.Load("GamePlay");
		Host.Frames(1);
		return Boss;
	}

	protected static GameObject Entry(int system, int index)
	{
		return Boss.check_pointsList[system].GetComponent<CheckPointManager>().checkPoints[index];
	}
}
