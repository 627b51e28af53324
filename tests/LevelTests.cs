/*
 * Plays levels through their checkpoints, parking spots, crashes and rewarded ads, and checks the
 * Level_Manager panels, the saved prefs and the asked ad calls. Pass and ParkAll read Boss and Car
 * afresh on each call, so they keep working as parking hands control to the next vehicle. Panels
 * are used by index: 1 pause, 2 crash, 3 after a rewarded video, 4 after the crash clock, 5 win, 6
 * play and 7 licence.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	static void Pass(int gate)
	{
		Host.Enter(Entry(Boss.current_checkPointsystem, gate), Car);
		Host.Frames(1);
	}

	/// <summary>
	/// Each park lowers cars_to_park and moves on to the next vehicle and route, so each pass parks
	/// the new Car at gate 2 of its own system.
	/// </summary>
	static void ParkAll()
	{
		while (Boss.cars_to_park > 0)
			Host.Park(Car, Entry(Boss.current_checkPointsystem, 2));
		Host.Frames(1);
	}

	[Fact]
	public void Gates_are_enabled_one_at_a_time_and_the_arrow_leads_to_the_spot()
	{
		Play(0);
		Host.Frames(1);
		CheckPointManager route = Boss.check_pointsList[0].GetComponent<CheckPointManager>();
		Transform arrow = Car.transform.Find("Arrow");
		GameObject gate0 = route.checkPoints[0], gate1 = route.checkPoints[1];
		Assert.True(arrow.gameObject.activeSelf);
		Assert.Same(route.next, gate0.GetComponent<MeshRenderer>().material.mainTexture);
		Assert.True(gate0.transform.GetChild(0).gameObject.activeSelf && !gate1.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(gate0.transform.position.normalized, arrow.forward);

		// Gates count only in order and only for the car. Gate 1 first, or a stranger in gate 0,
		// leaves the count at 0 and plays no sound.
		Pass(1);
		GameObject stranger = new GameObject("Stranger");
		gate0.SendMessage("OnTriggerEnter", stranger.AddComponent<Collider>());
		Host.Frames(1);
		Assert.Equal(0f, route.currentCheckPoint);
		Assert.Empty(Camera.main.GetComponent<AudioSource>().played);

		// A passed gate is moved to 1000 on each axis, plays check_point_sound once and enables
		// the next gate; after the last one the arrow points at the spot.
		Pass(0);
		Assert.Equal(new Vector3(1000f, 1000f, 1000f), gate0.transform.position);
		Assert.Same(Boss.check_point_sound, Camera.main.GetComponent<AudioSource>().played.Single());
		Assert.True(gate1.GetComponent<CheckPoint>().is_enable && gate1.transform.GetChild(0).gameObject.activeSelf);
		Pass(1);
		Host.Frames(1);
		Assert.Equal(2f, route.currentCheckPoint);
		Assert.Equal(route.checkPoints[2].transform.position.normalized, arrow.forward);
		Assert.True(route.level_succeed);

		// A vehicle with no Arrow child drives its route all the same.
		Host.Load("GamePlay");
		// The renaming happens before the scene's first frames, so the car has no Arrow child.
		Boss.levels[0].transform.GetChild(0).Find("Arrow").name = "Pointer";
		Host.Frames(2);
		Pass(0);
		Assert.Equal(1f, Boss.check_pointsList[0].GetComponent<CheckPointManager>().currentCheckPoint);
	}

	[Fact]
	public void Parked_vehicles_hand_the_controls_on_until_the_level_ends()
	{
		Level_Manager boss = Play(1);
		GameObject first = Car;
		// Parking the first vehicle pauses its rigidbody, swaps the checkpoint systems and moves
		// the gear control and camera to the truck.
		Host.Park(first, Entry(0, 2));
		Assert.Equal(1, boss.cars_to_park);
		Assert.True(first.GetComponent<EVP.RigidbodyPause>().pause);
		Assert.False(boss.check_pointsList[0].activeSelf);
		Assert.True(boss.check_pointsList[1].activeSelf);
		Assert.Equal("Truck_1", Car.name);
		Assert.Same(Car, boss.gear_Control.GetComponent<AccelerateControl>().Vehicle);
		Assert.Same(Car.transform.GetChild(0), View.target);
		Host.Frames(1);
		Assert.True(Car.transform.Find("Arrow").gameObject.activeSelf);

		Host.Park(Car, Entry(1, 2));
		Host.Frames(1);
		Assert.Equal(0, boss.cars_to_park);
		Assert.True(boss.panels[5].activeSelf);
	}

	[Fact]
	public void A_vehicle_parks_only_stopped_driven_and_within_the_limit_that_the_helper_raises()
	{
		Level_Manager boss = Play(1);
		GameObject spot = Entry(0, 2);
		FinalParking parking = spot.GetComponent<FinalParking>();
		// With the helper off, three attempts fail: a vehicle other than the driven one, the
		// driven car moving at speed 3, and a park with 15 as the third argument.
		parking.Helper_Enable = false;
		Host.Park(boss.cars_List[1], spot);
		Drive.speed = 3f;
		spot.SendMessage("OnTriggerStay", Car.GetComponent<Collider>());
		Host.Park(Car, spot, 15f);
		Assert.Equal(2, boss.cars_to_park);

		// Entering and leaving the helper trigger sets parking_limit to 10, after which the same
		// call with 15 parks.
		parking.Helper_Enable = true;
		GameObject helper = spot.transform.GetChild(0).gameObject;
		Host.Enter(helper, Car);
		helper.SendMessage("OnTriggerExit", Car.GetComponent<Collider>());
		Assert.Equal(10f, parking.parking_limit);
		Host.Park(Car, spot, 15f);
		Assert.Equal(1, boss.cars_to_park);
	}

	[Fact]
	public void Level_end_shows_the_licence_then_the_win_panel_once()
	{
		AdsOn();
		Level_Manager boss = Play(0);
		ParkAll();
		// A few frames after the last park, the licence panel shows license[0] and hides the pause
		// and dashboard buttons. No level is unlocked yet.
		Host.Frames(5);
		Assert.True(boss.panels[7].activeSelf);
		Assert.Same(boss.license[0], boss.panels[7].GetComponent<Image>().overrideSprite);
		Assert.False(boss.Pause_Btn.activeSelf || boss.dash_board_btn.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Levels"));

		// Closing the licence asks interstitial 5 and raises Levels to 1 just once, so a value
		// reset afterwards stays reset.
		boss.license_close_btn();
		Host.Frames(1);
		Assert.True(boss.panels[5].activeSelf && !boss.panels[7].activeSelf);
		Assert.Equal("ShowInterstitial 5", Ads.Last());
		Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
		PlayerPrefs.SetInt("Levels", 0);
		Host.Frames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("Levels"));

		// Buttons 1, 2, 3 and 6 ask scenes 0, 2, 1 and 2. Button 5, Next, raises current_level and
		// asks scene 2.
		foreach (var (button, scene) in new[] { (1, 0), (2, 2), (3, 1), (6, 2) })
		{
			boss.Main_Buttons(button);
			Assert.Equal(scene, Application.levelAsked);
		}
		PlayerPrefs.SetInt("Levels", 1);
		Application.levelAsked = null;
		boss.Main_Buttons(5);
		Assert.Equal(2, Application.levelAsked);
		Assert.Equal(1, LevelSelection.current_level);

		// Replaying an earlier level keeps the levels already unlocked.
		PlayerPrefs.SetInt("Levels", 3);
		// Finishing level 1 with Levels at 3 leaves Levels at 3 instead of writing 2.
		Play(1);
		ParkAll();
		Host.Frames(1);
		Assert.True(Boss.panels[5].activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("Levels"));
	}

	[Fact]
	public void Next_does_nothing_on_a_locked_level_and_level_9_reloads_itself()
	{
		PlayerPrefs.SetInt("Levels", 1);
		Play(2).Main_Buttons(5);
		Assert.Null(Application.levelAsked);
		Assert.Equal(2, LevelSelection.current_level);

		PlayerPrefs.SetInt("Levels", 9);
		// Level 9 hides its Next button, and button 5 reloads scene 2 with current_level left at
		// 9.
		Play(9).Main_Buttons(5);
		Assert.Equal(2, Application.levelAsked);
		Assert.Equal(9, LevelSelection.current_level);
		Assert.False(Boss.next_btn.activeSelf);
	}

	[Fact]
	public void Pause_stops_time_and_panel_9_brings_the_play_back()
	{
		Level_Manager boss = Play(0);
		boss.panelShow(1);
		Assert.True(boss.panels[1].activeSelf && !boss.Pause_Btn.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		boss.Pause_steering_btns(false);
		Assert.Equal(new[] { false, false, false, true }, boss.Steer_buttons_PauseMenu.Select(b => b.activeSelf));
		// Panel 9 restarts time and returns to panel 6 with the pause and dashboard buttons back.
		boss.panelShow(9);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(boss.panels[6].activeSelf && !boss.panels[1].activeSelf && boss.Pause_Btn.activeSelf && boss.dash_board_btn.activeSelf);
	}

	[Fact]
	public void Crash_into_traffic_opens_the_crash_panel_and_its_clock()
	{
		AdsOn();
		Level_Manager boss = Play(0);
		// Only an object on layer 8 counts as a crash.
		Host.Crash(Car, new GameObject("Kerb"));
		Assert.False(boss.panels[2].activeSelf);
		Host.Crash(Car, new GameObject("Traffic") { layer = 8 });
		Assert.Same(boss.collision_sound, Camera.main.GetComponent<AudioSource>().played.Single());
		Assert.Equal(1f, Drive.brakeInput);
		Assert.True(boss.panels[2].activeSelf && boss.btn_rewind.activeSelf);
		// The clock is at half after 150 frames. By 305 frames the crash panel gives way to panel
		// 4 and interstitial 5.
		Host.Frames(150);
		Assert.Equal(0.5f, boss.panels[2].GetComponent<CrashWindowShow>().clock_show.fillAmount, 2);
		Host.Frames(155);
		Assert.True(boss.panels[4].activeSelf && !boss.panels[2].activeSelf);
		Assert.Equal("ShowInterstitial 5", Ads.Last());
	}

	[Fact]
	public void A_second_crash_while_the_first_shows_is_ignored()
	{
		Level_Manager boss = Play(0);
		GameObject traffic = new GameObject("Traffic") { layer = 8 };
		// A second crash while the panel is open plays no sound and does not show the rewind
		// button again.
		Host.Crash(Car, traffic);
		boss.btn_rewind.SetActive(false);
		Host.Crash(Car, traffic);
		Assert.Single(Camera.main.GetComponent<AudioSource>().played);
		Assert.False(boss.btn_rewind.activeSelf);
	}

	[Fact]
	public void Rewarded_video_rewinds_freezes_and_plays_on_with_a_shield()
	{
		AdsOn();
		Level_Manager boss = Play(0);
		Host.Frames(2);
		Pass(0);
		Host.Frames(3);
		Host.Crash(Car, new GameObject("Traffic") { layer = 8 });
		boss.RewardedVideoPlay();
		Assert.Equal("ShowRewardedVideo 5", Ads.Last());
		Host.Frames(1);
		Assert.True(boss.panels[3].activeSelf && !boss.handBrake_Control.activeSelf && !boss.button_Steer.activeSelf);
		// With panel 3 closed, a further video shown through the SDK does not reopen it.
		boss.panels[3].SetActive(false);
		ConsoliAds.Instance.ShowRewardedVideo(5);
		Host.Frames(1);
		Assert.False(boss.panels[3].activeSelf);

		CheckPointManager route = boss.check_pointsList[0].GetComponent<CheckPointManager>();
		Assert.Equal(1f, route.currentCheckPoint);
		// Rewind takes the route back from 1 to 0 and the car back to the origin over the
		// following frames.
		boss.RewardedEvents("Rewind");
		Host.Frames(1);
		Assert.True(Entry(0, 0).GetComponent<CheckPoint>().self);
		Host.Frames(9);
		Assert.Equal(0f, route.currentCheckPoint);
		Assert.Equal(new Vector3(), Car.transform.position);
		boss.RewardedEvents("Freeze");
		Assert.False(boss.btn_rewind.activeSelf);
		Car.transform.position = new Vector3(1f, 0f, 0f);
		Host.Frames(3);
		Assert.Equal(new Vector3(1f, 0f, 0f), Car.transform.position);

		// Play releases the brake, brings back the controls and starts the shield, whose shield2
		// fill runs below 1.
		boss.RewardedEvents("Play");
		Host.Frames(1);
		Assert.Equal(0f, Drive.brakeInput);
		Assert.True(boss.shield.activeSelf && boss.panels[6].activeSelf && boss.handBrake_Control.activeSelf && boss.button_Steer.activeSelf);
		Assert.True(boss.shield2.GetComponent<Image>().fillAmount < 1f);
	}

	[Fact]
	public void The_shield_ends_after_10_s_and_crashes_count_again()
	{
		Level_Manager boss = Play(0);
		GameObject traffic = new GameObject("Traffic") { layer = 8 };
		Host.Crash(Car, traffic);
		// The shield still blocks a crash after 590 frames. Within 20 more frames it hides, its
		// fill is back at 1 and crashes count again.
		boss.RewardedEvents("Play");
		Host.Frames(590);
		Host.Crash(Car, traffic);
		Assert.True(boss.shield.activeSelf && !boss.panels[2].activeSelf);
		Host.Frames(20);
		Assert.False(boss.shield.activeSelf);
		Assert.Equal(1f, boss.shield2.GetComponent<Image>().fillAmount);
		Host.Crash(Car, traffic);
		Assert.True(boss.panels[2].activeSelf);
	}
}
