// The example: the game played through on the engine stand-in, as a player would on a first
// launch, printing each step: consent, the main menu, level 0, the loading screen, the play scene
// driven through its gates into the spot, the licence and the win panel; then Next and the
// two-vehicle level 1.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.Launch();
		Step("Main menu (scene 0): consent screen shown " + UnityEngine.Object.FindObjectOfType<UserConsent>().gameObject.activeSelf);
		UnityEngine.Object.FindObjectOfType<UserConsent>().Ok();
		Step("Consent Ok: UserConsent=" + PlayerPrefs.GetInt("UserConsent") + ", ads initialized " + PluginsInitialization.isPluginInitialized);
		// Frames loads any scene asked for before it runs each frame, so one frame after a menu
		// button both switches the scene and runs its Start calls.
		Host.Frames(1);
		UnityEngine.Object.FindObjectOfType<MainMenu>().Buttons("Play");
		Host.Frames(1);
		Step("Scene " + Host.scene + " loaded: level selection");
		LevelSelection selection = UnityEngine.Object.FindObjectOfType<LevelSelection>();
		selection.LevelButtons(0);
		selection.SelectButton();
		Host.Frames(1);
		Step("Scene " + Host.scene + " loaded: loading screen");
		// The count includes the frame run above: if the loading screen asks during the first loop
		// frame, frames ends at 2.
		int frames = 1;
		for (; Application.levelAsked == null; frames++) Host.Frames(1);
		Step("Loading screen asked for " + Application.levelAsked + " on frame " + frames);
		PlayLevel();
		GameObject.FindWithTag("Main_Boss").GetComponent<Level_Manager>().Main_Buttons(5);
		Step("Next pressed: scene " + Application.levelAsked + " asked for, level " + LevelSelection.current_level);
		// This loads the scene Next asked for, then frames run until a scene is asked for again,
		// which PlayLevel loads.
		Host.Frames(1);
		for (; Application.levelAsked == null; ) Host.Frames(1);
		PlayLevel();
	}

	static void PlayLevel()
	{
		// Host.Load builds the play scene for any scene asked for by name, so this frame loads it
		// and runs its Start calls.
		Host.Frames(1);
		Level_Manager boss = GameObject.FindWithTag("Main_Boss").GetComponent<Level_Manager>();
		Step("Scene " + Host.scene + " loaded: level " + boss.Play_level + ", " + boss.cars_to_park + " vehicle(s) to park");
		// FinalParking lowers cars_to_park for each parked vehicle, and it moves current_vehicle
		// and current_checkPointsystem on only while some are left, so each pass drives the next
		// vehicle.
		while (boss.cars_to_park > 0)
		{
			GameObject car = boss.cars_List[boss.current_vehicle];
			CheckPointManager system = boss.check_pointsList[boss.current_checkPointsystem].GetComponent<CheckPointManager>();
			Step("Driving " + car.name + " with " + (boss.handBrake_Control.activeSelf ? "handbrake" : "gear") + " controls, camera on " + Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target.name);
			// The host builds each system as two gates and then the spot, so every entry but the
			// last is a gate.
			foreach (GameObject gate in system.checkPoints.Take(system.checkPoints.Length - 1))
			{
				Host.Enter(gate, car);
				Host.Frames(1);
				Step("Checkpoint " + gate.name + " reached (sounds played: " + Camera.main.GetComponent<AudioSource>().played.Count + "), arrow now on entry " + system.currentCheckPoint);
			}
			// Park stops the car square to the spot, so FinalParking's checks pass: speed 0
			// against 0.1, and angle 0 against parking_limit 10.
			Host.Park(car, system.checkPoints.Last());
			Step("Vehicle " + car.name + " parked; left to park " + boss.cars_to_park);
		}
		Host.Frames(1);
		if (boss.panels[7].activeSelf)
		{
			Step("Licence panel shown; closing it");
			boss.license_close_btn();
			Host.Frames(1);
		}
		Step("Win panel shown " + boss.panels[5].activeSelf + ", saved Levels=" + PlayerPrefs.GetInt("Levels"));
	}

	static void Step(string text) { Console.WriteLine("== " + text); }
}
