/*
 * Drives the splash, main menu, vehicle selection and level selection scenes through the Play
 * helpers, with clicks, keys and swipes. Each test resets the engine and, by default, the prefs,
 * so defaults come from the first-start code. Results are read from the loaded scene name, UI
 * texts and button states in Play.Screen, saved prefs and the captured console log. Escape is used
 * both to open and to close the quit prompt, and while the prompt is open the other menu buttons
 * do nothing.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Splash_holds_3_5_s_then_the_main_menu_loads ()
	{
		Play.Start ();
		// 3.4 s is still the splash and 3.6 s is the menu, which puts the change near 3.5 s.
		Engine.Run (3.4f);
		Assert.Equal ("Splash", Application.loadedLevelName);
		Engine.Run (0.2f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Loading_cover_is_drawn_while_a_scene_loads_and_outlives_the_splash ()
	{
		Play.Menu ();
		Play.Click ("play");
		// The loading texture is drawn only in the frame the click happens; after that no GUI
		// drawing remains, while the LoadingScreen object stays and the Splash object is gone.
		Assert.Contains ("GUI: loadingTexture", Play.Screen);
		Engine.Frame ();
		Assert.DoesNotContain ("GUI:", Play.Screen);
		Assert.True (GameObject.Find ("LoadingScreen"));
		Assert.False (GameObject.Find ("Splash"));
	}

	[Fact]
	public void Debug_counter_logs_parity_and_count ()
	{
		Play.Start ();
		Engine.Frame ();
		// Each line gives i % 2 and then i, for i from 0 to 9, all logged by the first frame.
		Assert.Contains ("0 0\n1 1\n0 2\n1 3\n0 4\n1 5\n0 6\n1 7\n0 8\n1 9\n", Play.log.ToString ().Replace ("\r", ""));
	}

	[Fact]
	public void First_start_writes_the_defaults_once_and_later_starts_keep_saved_data ()
	{
		Play.Menu ();
		// A fresh start owns car 1, turns ads on, sets the music volume to 0.5 and shows a score
		// of 0.
		Assert.Equal (1, PlayerPrefs.GetInt ("car1"));
		Assert.Equal ("True", PlayerPrefs.GetString ("AD"));
		Assert.Equal (0.5f, GameObject.Find ("MainMenu").GetComponent<AudioSource> ().volume);
		Assert.Equal ("Score : 0", Play.Text ("ScoreText"));
		PlayerPrefs.SetInt ("car", 2);
		PlayerPrefs.SetFloat ("VolumeLevel", 0.2f);
		PlayerPrefs.SetInt ("TotalScore", 4440);
		// With the prefs kept, the defaults are not written again, so the saved car, volume and
		// score survive.
		Play.Menu (keepSaved: true);
		Assert.Equal (2, PlayerPrefs.GetInt ("car"));
		Assert.Equal (0.2f, GameObject.Find ("MainMenu").GetComponent<AudioSource> ().volume);
		Assert.Equal ("Score : 4440", Play.Text ("ScoreText"));
	}

	[Fact]
	public void Play_opens_vehicle_selection_but_not_while_the_quit_prompt_is_open ()
	{
		Play.Menu ();
		Engine.Key (KeyCode.Escape);
		Play.Click ("play");
		// The frame confirms no scene load was only delayed while the prompt was open.
		Engine.Frame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Engine.Key (KeyCode.Escape);
		Play.Click ("play");
		Assert.Equal ("Vehicleselect", Application.loadedLevelName);
	}

	[Fact]
	public void Quit_prompt_opens_and_closes_by_Escape_and_cancel_and_Quit_app_quits ()
	{
		Play.Menu ();
		Engine.Key (KeyCode.Escape);
		Assert.True (GameObject.Find ("warning_panel"));
		Engine.Key (KeyCode.Escape);
		Assert.False (GameObject.Find ("warning_panel"));
		Engine.Key (KeyCode.Escape);
		Play.Click ("warning_cancel");
		Assert.False (GameObject.Find ("warning_panel"));
		Engine.Key (KeyCode.Escape);
		Play.Click ("Quit_app");
		// In the main menu, Quit_app quits the application.
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Remove_save_data_deletes_everything_and_writes_the_defaults_again ()
	{
		Play.Start ();
		// Set before the menu loads at 4 s, so its score text reads 900.
		PlayerPrefs.SetInt ("TotalScore", 900);
		PlayerPrefs.SetInt ("Coin", 500);
		Engine.Run (4);
		Assert.Equal ("Score : 900", Play.Text ("ScoreText"));
		Play.Click ("removeSaveData");
		Assert.Equal ("Score : 0", Play.Text ("ScoreText"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Coin"));
		// After everything is deleted, the defaults are written again, so car 1 is back.
		Assert.Equal (1, PlayerPrefs.GetInt ("car"));
	}

	[Fact]
	public void More_games_opens_the_developer_page_but_not_while_the_quit_prompt_is_open ()
	{
		Play.Menu ();
		Engine.Key (KeyCode.Escape);
		Play.Click ("Moregames");
		Assert.DoesNotContain ("OpenURL", Play.log.ToString ());
		Engine.Key (KeyCode.Escape);
		Play.Click ("Moregames");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer?id=", Play.log.ToString ());
	}

	[Fact]
	public void Browsing_cars_steps_moves_the_camera_and_follows_ownership ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Coin", 700);
		Play.Cars ();
		Assert.Contains ("bus_1: not pressable", Play.Screen);
		Assert.Contains ("TotalCoin: text \"700\"", Play.Screen);
		Assert.Contains ("lockIcon: image hidden", Play.Screen);
		Play.Click ("bus_2");
		Engine.Run (2);
		// Choosing bus 2 moves the camera over 2 s to about x = −216.3.
		Assert.Equal (-216.3f, GameObject.Find ("_Camera").transform.position.x, 1);
		Assert.Contains ("bus_1: pressable\nbus_2: not pressable", Play.Screen);
		Assert.Contains ("Buy_bttn: pressable; image shown", Play.Screen);
		Assert.Contains ("lockIcon: image shown", Play.Screen);
		Assert.Contains ("CostText0: text \"10000\"", Play.Screen);
		Play.Click ("right_bttn");
		Assert.Contains ("CostText0: text \"20000\"", Play.Screen);
		for (int i = 0; i < 2; i++)
			Play.Click ("right_bttn");
		// From car 2, one step right gives car 3 and two more stop at car 4, so browsing is
		// clamped to 1..4.
		Assert.Equal (4, CarSelection.carNumber);
		for (int i = 0; i < 4; i++)
			Play.Click ("left_bttn");
		// From car 4, three steps left reach car 1 and the fourth does nothing.
		Assert.Equal (1, CarSelection.carNumber);
	}

	[Fact]
	public void Buying_a_car_with_enough_coins_takes_its_price_and_owns_it_at_once ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Coin", 12000);
		Play.Cars ();
		Play.Click ("right_bttn");
		Play.Click ("Buy_bttn");
		// Car 2 costs 10000: 12000 − 10000 = 2000, and it is owned at once.
		Assert.Equal (2000, PlayerPrefs.GetInt ("Coin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car2"));
		Assert.Contains ("lockIcon: image hidden", Play.Screen);
		// An owned car's Buy button cannot be pressed.
		Assert.False (Engine.Click ("Buy_bttn"));
	}

	[Fact]
	public void Buying_without_enough_coins_shows_insufficient_until_the_car_changes ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Coin", 5000);
		Play.Cars ();
		Play.Click ("right_bttn");
		Play.Click ("Buy_bttn");
		Assert.True (GameObject.Find ("insufficient"));
		// 5000 is below the 10000 price, so neither ownership nor coins change.
		Assert.Equal (0, PlayerPrefs.GetInt ("car2"));
		Assert.Equal (5000, PlayerPrefs.GetInt ("Coin"));
		Play.Click ("right_bttn");
		Assert.False (GameObject.Find ("insufficient"));
	}

	[Fact]
	public void Drive_stores_an_owned_car_and_opens_level_selection_and_Back_and_Escape_return ()
	{
		Play.Menu ();
		Play.Cars ();
		Play.Click ("Back_bttn");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Play.Cars ();
		Engine.Key (KeyCode.Escape);
		// Escape takes a frame to load the main menu.
		Engine.Frame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt ("car2", 1);
		Play.Cars ();
		Play.Click ("right_bttn");
		Play.Click ("Drive_bttn");
		Assert.Equal (2, PlayerPrefs.GetInt ("car"));
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void Drive_with_a_car_not_owned_keeps_the_chosen_car ()
	{
		Play.Menu ();
		Play.Cars ();
		Play.Click ("right_bttn");
		Play.Click ("Drive_bttn");
		// An unowned car is not stored, so the earlier choice of car 1 stays.
		Assert.Equal (1, PlayerPrefs.GetInt ("car"));
	}

	[Fact]
	public void Driver_plays_after_1_s_and_the_gate_swings_toward_90_from_2_to_7_s ()
	{
		Play.Menu ();
		Play.Click ("play");
		Transform gate = GameObject.Find ("gate").transform;
		Engine.Run (0.9f);
		Assert.False (GameObject.Find ("driver").GetComponent<Animation> ().isPlaying);
		Engine.Run (0.2f);
		Assert.True (GameObject.Find ("driver").GetComponent<Animation> ().isPlaying);
		Engine.Run (0.8f);
		// At 1.9 s the gate has not turned yet.
		Assert.Equal (0, gate.eulerAngles.y, 1);
		Engine.Run (5.2f);
		float yaw = gate.eulerAngles.y;
		// By 7.1 s it has swung most of the way toward 90; a second later it has not moved.
		Assert.InRange (yaw, 80, 90);
		Engine.Run (1);
		Assert.Equal (yaw, gate.eulerAngles.y);
	}

	[Fact]
	public void Only_unlocked_levels_can_be_pressed_ten_at_a_time_with_music ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Car1Level", 2);
		Play.Levels ();
		// With progress 2, levels up to 3 can be pressed; the label holds a backslash-n escape as
		// written.
		Assert.Contains ("Level3: pressable\nLabel: text \"LEVEL \\n3\"", Play.Screen);
		Assert.Contains ("Level4: not pressable", Play.Screen);
		Assert.False (Engine.Click ("Level4"));
		// A page shows ten levels; levelBttn2 shows 11 to 20 and levelBttn1 brings back 1 to 10.
		Assert.DoesNotContain ("Level11", Play.Screen);
		Assert.Equal (0.5f, GameObject.Find ("LevelSelection").GetComponent<AudioSource> ().volume);
		Play.Click ("levelBttn2");
		Assert.Contains ("Level11: not pressable", Play.Screen);
		Assert.DoesNotContain ("Level1:", Play.Screen);
		Play.Click ("levelBttn1");
		Assert.Contains ("Level1: pressable", Play.Screen);
	}

	[Fact]
	public void Levels_follow_the_chosen_cars_progress ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Car1Level", 5);
		PlayerPrefs.SetInt ("car4", 1);
		PlayerPrefs.SetInt ("LevelCompleted", 1);
		Play.Cars ();
		for (int i = 0; i < 3; i++)
			Play.Click ("right_bttn");
		Play.Click ("Drive_bttn");
		Engine.Run (1);
		// Car 4 is chosen, so car 1's progress of 5 is not used; only level 2 opens, not 3.
		Assert.Contains ("Level2: pressable", Play.Screen);
		Assert.Contains ("Level3: not pressable", Play.Screen);
	}

	[Fact]
	public void A_level_button_stores_its_level_and_loads_the_play_scene ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Car1Level", 2);
		Play.Levels ();
		Play.Click ("Level3");
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentLevel"));
		// Every level loads the play scene named Level1; the chosen level travels in CurrentLevel.
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void Level_selection_pages_switch_by_buttons_and_swipes_and_Back_and_Escape_return ()
	{
		Play.Menu ();
		Play.Levels ();
		Engine.Swipe (-300);
		Play.Click ("left_bttn");
		Engine.Swipe (-50);
		Play.Click ("right_bttn");
		// The log must hold page numbers and button names in this exact order, after the two
		// swipes and two page buttons.
		Assert.Contains ("1\nleft_bttn\n0\nright_bttn\n", Play.log.ToString ().Replace ("\r", ""));
		Play.Click ("LevelSelection_Back");
		Assert.Equal ("Vehicleselect", Application.loadedLevelName);
		Play.Click ("Drive_bttn");
		Engine.Key (KeyCode.Escape);
		Engine.Frame ();
		// Escape from level selection returns to vehicle selection after a frame.
		Assert.Equal ("Vehicleselect", Application.loadedLevelName);
	}
}
