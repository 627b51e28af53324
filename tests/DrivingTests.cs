/*
 * Drives the play scene's vehicle controls and camera, and checks their effects on the current
 * vehicle's controller, its lights and the main camera's follow settings. Play loads GamePlay for
 * a level and runs one frame. Car, Drive and View read the current manager and camera on every
 * access, so they follow a change of level or vehicle. Speeds written by a test take effect only
 * on the next Host.Frames call.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : GameTest
{
	[Fact]
	public void Play_scene_sets_up_the_chosen_level_and_its_first_vehicle()
	{
		Level_Manager boss = Play(1);
		Assert.Equal(new[] { false, true, false }, boss.levels.Take(3).Select(l => l.activeSelf));
		Assert.Equal(2, boss.cars_to_park);
		// Level 1 has a car and a truck to park, each with its own checkpoint system, and only the
		// first system is on.
		Assert.Equal(new[] { "User1_0", "Truck_1" }, boss.cars_List.Select(c => c.name));
		Assert.Equal(new[] { true, false }, boss.check_pointsList.Select(c => c.activeSelf));
		Assert.True(boss.gear_Control.activeSelf && !boss.handBrake_Control.activeSelf && boss.Pause_Btn.activeSelf);
		Assert.Same(Car, boss.gear_Control.GetComponent<AccelerateControl>().Vehicle);
		// Level 1 follows the car's own transform at height 5 and distance 10. Level 2 follows its
		// first child at 7 and 15. Level 3 follows the object tagged BackBody.
		Assert.Same(Car.transform, View.target);
		Assert.Equal((5f, 10f), (View.height, View.distance));

		Play(2);
		Assert.Same(Car.transform.GetChild(0), View.target);
		Assert.Equal((7f, 15f), (View.height, View.distance));
		Play(3);
		Assert.Same(GameObject.FindWithTag("BackBody").transform, View.target);
		Assert.Equal("Truck", Car.tag);
	}

	[Fact]
	public void Handbrake_controls_drive_a_User_car()
	{
		AcceleratewithHandBrake hand = Play(0).handBrake_Control.GetComponent<AcceleratewithHandBrake>();
		hand.Accelerate();
		Assert.Equal(1f, Drive.throttleInput);
		hand.Remove_Acceleration();
		Assert.Equal(0f, Drive.throttleInput);
		// Reverse drives backwards and also releases a held brake, so the brake is set to 1 first
		// to make that release visible.
		Drive.brakeInput = 1f;
		hand.Reverse();
		Assert.Equal((-1f, 0f), (Drive.throttleInput, Drive.brakeInput));
		Drive.brakeInput = 1f;
		hand.Remove_Brake();
		Assert.Equal(0f, Drive.brakeInput);
		// HandBrake takes 1 or 0 and swaps the button's sprite with the input; 0 clears the
		// override to null.
		hand.HandBrake(1);
		Assert.Equal(1f, Drive.handbrakeInput);
		Assert.Same(hand.handBrake_sprite, hand.handBrake_button.image.overrideSprite);
		hand.HandBrake(0);
		Assert.Equal(0f, Drive.handbrakeInput);
		Assert.Null(hand.handBrake_button.image.overrideSprite);
		hand.Left();
		Assert.Equal(-1f, Drive.steerInput);
		hand.Right();
		Assert.Equal(1f, Drive.steerInput);
		hand.inputSteer(0.25f);
		Assert.Equal(0.25f, Drive.steerInput);
		hand.Straigth();
		Assert.Equal(0f, Drive.steerInput);
		hand.brakeLight(true);
		Assert.True(Car.transform.Find("Brake").gameObject.activeSelf);
	}

	[Fact]
	public void Reversing_shows_the_rear_view_or_the_mirror_and_restores_view_5_once()
	{
		Play(0);
		Host.Frames(1);
		// A negative speed with a speed angle near -180 counts as backing up. It lights Reverse
		// and swings the camera to the rear at angle 180 and distance 10.
		Drive.speed = -2f;
		Drive.speedAngle = -175f;
		Host.Frames(1);
		Assert.True(Car.transform.Find("Reverse").gameObject.activeSelf);
		Assert.Equal((180f, 10f), (View.angle, View.distance));
		Drive.speed = 2f;
		Drive.speedAngle = 0f;
		Host.Frames(1);
		Assert.False(Car.transform.Find("Reverse").gameObject.activeSelf);
		Assert.Equal((0f, 10f, 5f), (View.angle, View.distance, View.height));
		// View 5 is restored once, when the direction changes, so a distance set after that
		// survives the next frame.
		View.distance = 3f;
		Host.Frames(1);
		Assert.Equal(3f, View.distance);

		// In the dashboard view, backing up shows BackMirror instead and leaves the angle at 0.
		// Speed 0 hides the mirror again.
		Find<Camera_locations>().dashboard_view();
		Drive.speed = -2f;
		Drive.speedAngle = -175f;
		Host.Frames(1);
		Assert.True(Car.transform.Find("BackMirror").gameObject.activeSelf);
		Assert.Equal(0f, View.angle);
		Drive.speed = 0f;
		Host.Frames(1);
		Assert.False(Car.transform.Find("BackMirror").gameObject.activeSelf);
	}

	[Fact]
	public void Gear_controls_follow_the_gear()
	{
		AccelerateControl gear = Play(1).gear_Control.GetComponent<AccelerateControl>();
		Host.Frames(1);
		// ChangeGear toggles reverse: the button shows gear_sprite, the Reverse light comes on and
		// the camera takes the rear view.
		gear.ChangeGear();
		Assert.Same(gear.gear_sprite, gear.gear_button.image.overrideSprite);
		Assert.True(Car.transform.Find("Reverse").gameObject.activeSelf);
		Assert.Equal((180f, 10f), (View.angle, View.distance));
		// Accelerate follows the gear, -1 in reverse and 1 in forward, while Reverse gives -1 even
		// in forward.
		gear.Accelerate();
		Assert.Equal(-1f, Drive.throttleInput);
		gear.ChangeGear();
		Assert.Null(gear.gear_button.image.overrideSprite);
		Assert.False(Car.transform.Find("Reverse").gameObject.activeSelf);
		Assert.Equal(0f, View.angle);
		gear.Accelerate();
		Assert.Equal(1f, Drive.throttleInput);
		gear.Remove_Acceleration();
		Assert.Equal(0f, Drive.throttleInput);
		gear.Reverse();
		Assert.Equal(-1f, Drive.throttleInput);
		gear.Brake();
		Assert.Equal(1f, Drive.brakeInput);
		gear.Remove_Brake();
		Assert.Equal(0f, Drive.brakeInput);
		gear.brakeLight(true);
		Assert.True(Car.transform.Find("Brake").gameObject.activeSelf);

		Find<Camera_locations>().dashboard_view();
		gear.ChangeGear();
		Assert.True(Car.transform.Find("BackMirror").gameObject.activeSelf);
		Assert.Equal(0f, View.angle);
	}

	[Fact]
	public void Steering_choice_is_stored_and_steers_by_buttons_tilt_or_wheel()
	{
		Level_Manager boss = Play(0);
		boss.button_Steer.GetComponent<Steer_From_buttons>().Left();
		Assert.Equal(-1f, Drive.steerInput);
		boss.button_Steer.GetComponent<Steer_From_buttons>().Release();
		Assert.Equal(0f, Drive.steerInput);

		// Choice 1 is tilt: it stores 1 under Steering, swaps the button steering for tilt and its
		// sensitivity control, and marks button 1 lit and button 0 off.
		boss.Steering_Buttons(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Steering"));
		Assert.True(boss.tilt_Move_Steer.activeSelf && boss.tilt_sensitivity.activeSelf && !boss.button_Steer.activeSelf);
		Assert.Same(boss.steer_Buttons_sprites_glow[1], boss.Steer_buttons_PauseMenu[1].GetComponent<Button>().image.overrideSprite);
		Assert.Same(boss.steer_Buttons_sprites_off[0], boss.Steer_buttons_PauseMenu[0].GetComponent<Button>().image.overrideSprite);
		// On a fresh install a tilt of 0.5 steers 0.6. After button 4 stores 1.3, a full tilt of
		// -1 still steers only -1, so the input stays within -1 to 1.
		Input.acceleration = new Vector3(0.5f, 0f, 0f);
		Host.Frames(1);
		Assert.Equal(0.6f, Drive.steerInput, 4);
		boss.Steering_Buttons(4);
		Assert.Equal(1.3f, PlayerPrefs.GetFloat("Tilt_Sense"), 4);
		Input.acceleration = new Vector3(-1f, 0f, 0f);
		Host.Frames(1);
		Assert.Equal(-1f, Drive.steerInput);

		boss.Steering_Buttons(2);
		Assert.True(boss.wheel_Steer.activeSelf && !boss.tilt_Move_Steer.activeSelf);
		boss.wheel_Steer.GetComponent<SteeringWheel>().Drag(100f);
		Host.Frames(2);
		Assert.Equal(0.5f, Drive.steerInput);
		// Boss is read again here because Play replaced the scene; the truck level shows
		// truck_steering on the wheel.
		Assert.Null(boss.wheel_Steer.GetComponent<Image>().overrideSprite);
		Play(2);
		Host.Frames(2);
		Assert.Same(Boss.wheel_Steer.GetComponent<EnableSteer>().truck_steering, Boss.wheel_Steer.GetComponent<Image>().overrideSprite);
	}

	[Fact]
	public void Tilt_sensitivity_changes_only_while_tilt_steering_is_shown()
	{
		Level_Manager boss = Play(0);
		// While tilt steering is hidden, buttons 5 and 4 write nothing, so the lookup falls back
		// to its -1 default.
		boss.Steering_Buttons(5);
		boss.Steering_Buttons(4);
		Assert.Equal(-1f, PlayerPrefs.GetFloat("Tilt_Sense", -1f));
		boss.Steering_Buttons(1);
		boss.Steering_Buttons(5);
		Assert.Equal(1.1f, boss.tilt_Move_Steer.GetComponent<Tilt_Steer>().speed, 4);
	}

	[Fact]
	public void Sound_toggle_pauses_and_resumes_all_audio()
	{
		Level_Manager boss = Play(0);
		boss.Steering_Buttons(3);
		Assert.True(AudioListener.pause);
		Assert.Same(boss.steer_Buttons_sprites_off[3], boss.Steer_buttons_PauseMenu[3].GetComponent<Button>().image.overrideSprite);
		boss.Steering_Buttons(3);
		Assert.False(AudioListener.pause);
		Assert.Same(boss.steer_Buttons_sprites_glow[3], boss.Steer_buttons_PauseMenu[3].GetComponent<Button>().image.overrideSprite);
	}

	[Fact]
	public void Camera_views_and_the_dashboard()
	{
		Level_Manager boss = Play(0);
		Host.Frames(1);
		Camera_locations views = Find<Camera_locations>();
		views.camera_location(2);
		Assert.Equal((90f, 15f, 5f), (View.angle, View.distance, View.height));
		views.camera_location(3);
		Assert.Equal(-90f, View.angle);
		views.camera_location(4);
		Assert.Equal((180f, 10f), (View.angle, View.distance));
		views.camera_location(5);
		Assert.Equal((0f, 10f, 5f), (View.angle, View.distance, View.height));

		// Calling dashboard_view twice leaves the dashboard on, and any camera_location call turns
		// it off.
		views.dashboard_view();
		views.dashboard_view();
		Assert.True(views.Dash_Board.activeSelf && boss.dashboard_status);
		views.camera_location(1);
		Assert.False(views.Dash_Board.activeSelf || boss.dashboard_status);
		Assert.Equal((0f, 15f), (View.angle, View.distance));
		views.camera_location(1);
		Assert.False(boss.dashboard_status);
	}

	[Fact]
	public void Camera_comes_closer_when_something_stands_before_the_car()
	{
		Play(0);
		GameObject cam = Camera.main.gameObject;
		cam.transform.position = new Vector3(0f, 0f, -5f);
		cam.AddComponent<test_Transparent>();
		View.distance = 7f;
		Host.Frames(1);
		Assert.Equal((10f, 5f), (View.distance, View.height));
		// A collider between the camera and the car pulls the camera in from 10 and 5 to distance
		// 5 and height 3.
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<Collider>();
		wall.transform.position = new Vector3(0.5f, 0f, -2f);
		Host.Frames(1);
		Assert.Equal((5f, 3f), (View.distance, View.height));
		// With the camera turned along x, the distance set to 7 is left as it is.
		cam.transform.forward = new Vector3(1f, 0f, 0f);
		View.distance = 7f;
		Host.Frames(1);
		Assert.Equal(7f, View.distance);
	}
}
