// The host's part, which the Unity engine plays in the game: it builds each scene's objects in
// code, with the fields the Inspector holds, loads the scene the game asks for, runs frames and
// plays the physics' part. The example and the tests both use it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using EVP;

public static class Host
{
	public const float FrameLength = 1f / 60f;
	/// <summary>Vehicles per level, as many as the level table asks to park.</summary>
	static readonly int[] vehiclesPerLevel = { 1, 2, 2, 1, 1, 3, 3, 3, 3, 3 };
	/// <summary>Taken in turn along the levels: level 0 has a User car, level 1 a User1 car and a
	/// Truck, level 2 a Truck and a Truck1, level 3 a Truck1.</summary>
	static readonly string[] vehicleTags = { "User", "User1", "Truck", "Truck1" };

	/// <summary>The scene in play, by the index or name it was loaded with.</summary>
	public static object scene;

	/// <summary>A new launch of a fresh install: nothing saved, nothing set, the main menu loaded.</summary>
	public static void Launch()
	{
		PlayerPrefs.DeleteAll();
		PluginsInitialization.isPluginInitialized = PluginsInitialization.isRemoveAds = false;
		PluginsInitialization.isRewarded = PluginsInitialization.isConsent = false;
		LevelSelection.current_level = 0;
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Input.acceleration = new Vector3();
		Application.urlOpened = null;
		Application.quitAsked = false;
		Load(0, true);
	}

	public static void Load(object level, bool everything = false)
	{
		scene = level;
		Application.levelAsked = null;
		if (level is string) Engine.Load(GamePlay, everything);
		else Engine.Load(new System.Action[] { MainMenuScene, LevelSelectionScene, LoadingScene }[(int)level], everything);
	}

	/// <summary>Runs frames; a scene the game asked for is loaded before the next frame.</summary>
	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (Application.levelAsked != null) Load(Application.levelAsked);
			Engine.Frame(FrameLength);
		}
	}

	/// <summary>The physics' part: the vehicle moves onto the trigger and enters it.</summary>
	public static void Enter(GameObject trigger, GameObject vehicle)
	{
		vehicle.transform.position = trigger.transform.position;
		trigger.SendMessage("OnTriggerEnter", vehicle.GetComponent<Collider>());
	}

	/// <summary>The vehicle drives into the spot and its helper zone, heading that many degrees off
	/// the spot's, stops, and stays there a frame.</summary>
	public static void Park(GameObject vehicle, GameObject spot, float degreesOff = 0f)
	{
		Enter(spot, vehicle);
		Enter(spot.transform.GetChild(0).gameObject, vehicle);
		double r = degreesOff * System.Math.PI / 180.0;
		vehicle.transform.forward = new Vector3((float)System.Math.Sin(r), 0f, (float)System.Math.Cos(r));
		vehicle.GetComponent<VehicleController>().speed = 0f;
		spot.SendMessage("OnTriggerStay", vehicle.GetComponent<Collider>());
		Frames(1);
	}

	public static void Crash(GameObject vehicle, GameObject traffic)
	{
		vehicle.SendMessage("OnCollisionEnter", new Collision { gameObject = traffic });
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static Button ImageButton(string name, GameObject parent)
	{
		Button b = Add<Button>(name, parent);
		b.gameObject.AddComponent<Image>();
		return b;
	}

	static Sprite[] Sprites(int count) { return Enumerable.Range(0, count).Select(i => new Sprite { name = "sprite" + i }).ToArray(); }

	static void MainMenuScene()
	{
		if (!ConsoliAds.Instance)
		{
			ConsoliAds ads = Add<ConsoliAds>("ConsoliAds");
			ads.moreFunURL = "https://store.example/more-games";
			ads.rateUsURL = "https://store.example/rate";
		}
		Add<PluginsInitialization>("PluginsInitialization");
		Add<UserConsent>("UserConsent");
		MainMenu main = Add<MainMenu>("MainMenu");
		main.menu = Make("Menu", main.gameObject);
		main.game_exit = Make("ExitBox", main.gameObject, false);
		foreach (string item in new[] { "RemoveAds", "UnlockVehicles", "UnlockAll" })
			Add<UHIAPSimplifier>(item, main.menu).inAppItemName = item;
		main.btn_remove_ads = main.menu.transform.Find("RemoveAds").gameObject;
		Add<RestoreSimplifier>("Restore", main.menu);
		Add<IAPHandler>("IAPHandler");
		Add<Banner>("Banner").isBanner = true;
	}

	static void LevelSelectionScene()
	{
		LevelSelection selection = Add<LevelSelection>("LevelSelection");
		selection.sprite_arry = Enumerable.Range(0, 10).Select(i => Make("Lock" + i, selection.gameObject)).ToArray();
	}

	static void LoadingScene()
	{
		Add<Animator>("Truck").gameObject.AddComponent<MoveTruckImage>();
	}

	static void GamePlay()
	{
		Add<RewindManager>("RewindManager");
		GameObject cam = Make("Main Camera", tag: "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollow>();
		cam.AddComponent<AudioSource>();
		Camera_locations views = Make("Camera_locations", tag: "Camera_Boss").AddComponent<Camera_locations>();
		views.Dash_Board = Make("DashBoard", active: false);

		Level_Manager boss = Make("Level_Manager", tag: "Main_Boss").AddComponent<Level_Manager>();
		boss.collision_sound = new AudioClip { name = "collision" };
		boss.check_point_sound = new AudioClip { name = "checkpoint" };
		boss.next_btn = Make("Next");
		boss.timer_box = Make("Timer");
		boss.Pause_Btn = Make("Pause", active: false);
		boss.dash_board_btn = Make("DashBoardButton");
		boss.btn_rewind = Make("RewindButton", active: false);
		boss.shield = Make("Shield", active: false);
		boss.shield2 = Add<Image>("ShieldBar").gameObject;
		boss.panels = Enumerable.Range(0, 8).Select(i => Make("Panel" + i, active: false)).ToArray();
		boss.pause_menu = boss.panels[1];
		boss.panels[2].AddComponent<CrashWindowShow>().clock_show = Add<Image>("Clock", boss.panels[2]);
		boss.panels[7].AddComponent<Image>();
		boss.license = Sprites(3);
		boss.steer_Buttons_sprites_glow = Sprites(4);
		boss.steer_Buttons_sprites_off = Sprites(4);
		boss.Steer_buttons_PauseMenu = Enumerable.Range(0, 4).Select(i => ImageButton("Steering" + i, boss.pause_menu).gameObject).ToArray();
		boss.portPark = new GameObject[0];

		AcceleratewithHandBrake hand = Add<AcceleratewithHandBrake>("HandBrakeControl", active: false);
		hand.handBrake_button = ImageButton("HandBrake", hand.gameObject);
		hand.handBrake_sprite = new Sprite();
		boss.handBrake_Control = hand.gameObject;
		AccelerateControl gear = Add<AccelerateControl>("GearControl", active: false);
		gear.gear_button = ImageButton("Gear", gear.gameObject);
		gear.gear_sprite = new Sprite();
		boss.gear_Control = gear.gameObject;
		boss.button_Steer = Add<Steer_From_buttons>("SteerButtons", active: false).gameObject;
		boss.tilt_Move_Steer = Add<Tilt_Steer>("TiltSteer", active: false).gameObject;
		boss.tilt_sensitivity = Make("TiltSensitivity", active: false);
		Add<Slider>("Slider", boss.tilt_sensitivity).value = 1.2f;
		EnableSteer wheel = Add<EnableSteer>("SteeringWheel", active: false);
		wheel.gameObject.AddComponent<SteeringWheel>();
		wheel.gameObject.AddComponent<Image>();
		wheel.truck_steering = new Sprite();
		boss.wheel_Steer = wheel.gameObject;

		boss.levels = new GameObject[vehiclesPerLevel.Length];
		for (int level = 0; level < boss.levels.Length; level++)
		{
			boss.levels[level] = Make("Level" + level, boss.gameObject);
			for (int k = 0; k < vehiclesPerLevel[level]; k++)
				Vehicle(boss.levels[level], vehicleTags[(level + k) % vehicleTags.Length], k);
			for (int k = 0; k < vehiclesPerLevel[level]; k++)
				CheckPointSystem(boss.levels[level], k);
		}
	}

	static void Vehicle(GameObject level, string tag, int k)
	{
		GameObject car = Make(tag + "_" + k, level, tag: tag);
		car.transform.position = new Vector3(20f * k, 0f, 0f);
		car.AddComponent<VehicleController>();
		car.AddComponent<RigidbodyPause>();
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		car.AddComponent<GameOver_Collision>();
		GameObject body = Make("Body", car);
		if (tag == "Truck1")
		{
			body.tag = "BackBody";
			body.AddComponent<Rigidbody>();
		}
		foreach (string part in new[] { "Brake", "Reverse", "BackMirror" })
			Make(part, car, false);
		Add<Navigating_Arrow>("Arrow", car, false);
	}

	/// <summary>Two gates ahead of vehicle k, then its parking spot, whose child is the helper zone.</summary>
	static void CheckPointSystem(GameObject level, int k)
	{
		CheckPointManager system = Add<CheckPointManager>("CheckPointSystem" + k, level, false);
		system.tag = "CheckPointSystem";
		system.next = new Texture();
		system.checkPoints = new GameObject[3];
		for (int j = 0; j < 2; j++)
		{
			GameObject gate = Make("Gate" + j, system.gameObject);
			gate.transform.position = new Vector3(20f * k + 5f * j, 0f, 10f * (j + 1));
			gate.AddComponent<CheckPoint>();
			gate.AddComponent<MeshRenderer>();
			gate.AddComponent<Collider>();
			Make("Marker", gate, false);
			system.checkPoints[j] = gate;
		}
		FinalParking spot = Add<FinalParking>("ParkingSpot", system.gameObject);
		spot.transform.position = new Vector3(20f * k + 10f, 0f, 30f);
		spot.parking_limit = 10f;
		spot.Helper_Enable = true;
		spot.gameObject.AddComponent<Collider>();
		ParkHelper helper = Add<ParkHelper>("Helper", spot.gameObject);
		helper.transform.position = spot.transform.position;
		helper.gameObject.AddComponent<Collider>();
		system.checkPoints[2] = spot.gameObject;
	}
}
