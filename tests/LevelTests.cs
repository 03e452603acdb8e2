/*
 * Plays through levels end to end from a fresh start, asserting on scene objects, UI texts, saved
 * PlayerPrefs and the captured console log. Each test starts with a Play helper that resets the
 * engine and, by default, the prefs, so no state carries from one test to the next. A level is
 * entered with car 1 and its Car1Level set one below the chosen level, so that level is the newest
 * one reached. Time only passes through Engine.Run and Engine.Frame, and each driving step is one
 * frame, so every assertion reads the state after a known stretch of time.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// True only when Find returns an object, through GameObject's implicit bool conversion; a
	/// missing result reads as false.
	/// </summary>
	static bool Shown (string name) => GameObject.Find (name);

	[Fact]
	public void Setup_places_the_car_spawns_the_trolley_counts_down_and_shows_the_HUD_and_tutorial ()
	{
		// Entering after 2.5 s and running 2.5 s more adds up to the default 5 s wait, so the
		// timer is read at the same point as in the other tests.
		Play.Level (1, 2.5f);
		Assert.Contains ("Countdown: image StartSprite0", Play.Screen);
		Engine.Run (2.5f);
		// Defaults leave car 1 chosen, so no other car model may be in the scene.
		Assert.False (GameObject.Find ("Car2") || GameObject.Find ("Car3") || GameObject.Find ("Car4"));
		Assert.True (Shown ("trolly_hitch"));
		// The parking area is spawned only after the trolley is hitched.
		Assert.False (Shown ("parking_area(Clone)"));
		Assert.Contains ("P_txt: text \"Life : 3\"", Play.Screen);
		Assert.Contains ("parking_txt: text \"P : 2\"", Play.Screen);
		Assert.Contains ("Distance_mesh: text \"LEVEL : 1\"", Play.Screen);
		Assert.InRange (timer.timeLeft, 194.9f, 195.1f);
		// The time text shows the whole seconds, cut off rather than rounded: 194.97 shows as
		// "194".
		Assert.Equal ("" + (int)timer.timeLeft, Play.Text ("time_txt"));
		Assert.True (Shown ("tut1"));
		Play.Click ("hideTutorial");
		Assert.False (Shown ("Tutorial"));
		// Hiding the tutorial on the first play raises UIcheck from its reset value to 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("UIcheck"));
	}

	[Fact]
	public void Tutorial_shows_on_level_1_only_while_UIcheck_is_at_most_5 ()
	{
		Play.Level (2);
		Assert.False (Shown ("Tutorial"));
		Play.Menu ();
		// Prefs are set after Menu, because Menu deletes them all, and before Enter, so level 1
		// reads 6.
		PlayerPrefs.SetInt ("UIcheck", 6);
		Play.Enter ();
		Assert.False (Shown ("Tutorial"));
		// Without the tutorial the Pause button is up at once.
		Assert.True (Shown ("Pause"));
	}

	[Fact]
	public void Driving_onto_the_trolley_hitches_it_and_shows_its_parking_area ()
	{
		Play.Level ();
		GameObject trolley = GameObject.Find ("trolly_hitch").transform.parent.gameObject;
		Play.Drive (trolley);
		// Hitching means the car's CharacterJoint is connected to the trolley's Rigidbody.
		Assert.Same (trolley.GetComponent<Rigidbody> (), GameObject.Find ("Car1").GetComponent<CharacterJoint> ().connectedBody);
		Assert.Equal ("P : 1", Play.Text ("parking_txt"));
		// One more frame lets the arrow turn toward the parking area spawned on hitching.
		Engine.Frame ();
		Transform arrow = GameObject.Find ("arrow").transform;
		Vector3 to = GameObject.Find ("parking_area(Clone)").transform.position - arrow.position;
		// Converts the flat direction to a yaw in degrees, then adds 360 and takes the remainder
		// so it falls in 0..360 like eulerAngles; (1, 0, 1) gives 45.
		Assert.Equal ((System.MathF.Atan2 (to.x, to.z) * 180 / System.MathF.PI + 360) % 360, arrow.eulerAngles.y, 1);
	}

	[Fact]
	public void Parking_while_towing_counts_only_on_the_highlighted_area_and_each_parked_trolley_pays_100 ()
	{
		// Level 8 holds more than one trolley, so parking one does not finish the level.
		Play.Level (8);
		Play.Park ();
		GameObject parked = GameObject.Find ("parking_area(Clone)");
		Assert.Equal (Color.green, GameObject.Find ("parking_bg").GetComponent<Renderer> ().material.color);
		Assert.Equal ("P : 2", Play.Text ("parking_txt"));
		Play.Click ("ditachTrolly");
		Assert.Equal (100, PlayerPrefs.GetInt ("Coin"));
		// Once the trolley is detached the button can no longer be pressed.
		Assert.False (Engine.Click ("ditachTrolly"));
		Play.Drive (GameObject.Find ("trolly_hitch"));
		Assert.Equal ("P : 1", Play.Text ("parking_txt"));
		// The area already used does not count again.
		Play.Drive (parked);
		Assert.Equal ("P : 1", Play.Text ("parking_txt"));
		// Driving onto the newly highlighted area counts the trolley and pays a second 100.
		Play.Drive (GamePlay.parkingBG.transform.parent.gameObject);
		Assert.Equal ("P : 0", Play.Text ("parking_txt"));
		Assert.Equal (200, PlayerPrefs.GetInt ("Coin"));
	}

	[Fact]
	public void Completing_the_newest_level_unlocks_the_next_pays_and_adds_the_score ()
	{
		Play.Level ();
		Play.Park ();
		// With the default 5 s wait the timer reads about 195, so the score is 1000 + 1500 + 1950
		// = 4450 with all three lives left.
		int score = 1000 + 3 * 500 + (int)timer.timeLeft * 10;
		Assert.Equal ("Score : " + score, Play.Text ("score_txt"));
		Assert.Equal (score, PlayerPrefs.GetInt ("TotalScore"));
		// Enter set Car1Level to 0, so finishing the newest level 1 raises it to 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("Car1Level"));
		Assert.Equal (100, PlayerPrefs.GetInt ("Coin"));
		// The score text switches to the time left after about 2 s and back to the score after
		// about 2 more.
		Engine.Run (2.1f);
		Assert.Equal ("Time : " + (int)timer.timeLeft, Play.Text ("score_txt"));
		Engine.Run (2);
		Assert.Equal ("Score : " + score, Play.Text ("score_txt"));
	}

	[Fact]
	public void Progress_rises_only_from_the_newest_level_and_level_20_shows_the_last_panel ()
	{
		Play.Level (20);
		// Level 20 takes four trolleys: three parked and detached, and the fourth completes it.
		for (int i = 0; i < 3; i++) {
			Play.Park ();
			Play.Click ("ditachTrolly");
		}
		Play.Park ();
		Assert.True (Shown ("LastLevel"));
		// Finishing the last level leaves its stored progress at 19.
		Assert.Equal (19, PlayerPrefs.GetInt ("Car1Level"));
		Play.Click ("Level");
		Engine.Run (1);
		// Replaying level 2 shows the plain completion panel and leaves progress unchanged, since
		// it is not the newest level.
		Play.Click ("Level2");
		Engine.Run (5);
		Play.Park ();
		Assert.True (Shown ("LevelComplete"));
		Assert.Equal (19, PlayerPrefs.GetInt ("Car1Level"));
	}

	[Fact]
	public void Each_crash_costs_a_life_and_at_0_lives_without_coins_the_level_fails ()
	{
		Play.Level ();
		Play.Drive (GameObject.Find ("trolly_hitch"));
		Play.Crash ();
		Assert.Equal ("Life : 2", Play.Text ("P_txt"));
		// The collision image shows on each crash and hides 1.5 s later.
		Assert.Contains ("CollisionSprite: image shown", Play.Screen);
		Engine.Run (1.5f);
		Assert.Contains ("CollisionSprite: image hidden", Play.Screen);
		Play.Crash ();
		Play.Crash ();
		Engine.Run (1.5f);
		// At 0 lives and with no coins, the failed panel opens after the same 1.5 s delay and the
		// score stays 0.
		Assert.True (Shown ("LevelFailed"));
		Assert.Equal ("Score : 0", Play.Text ("score_txt"));
	}

	[Fact]
	public void At_0_lives_50_coins_buy_another_life_and_cancel_fails_the_level ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Coin", 60);
		Play.Enter ();
		Play.Drive (GameObject.Find ("trolly_hitch"));
		for (int i = 0; i < 3; i++)
			Play.Crash ();
		Engine.Run (1.5f);
		// A life costs 50 coins: 60 − 50 = 10, and the lives go from 0 to 1.
		Play.Click ("getMoreLife");
		Assert.Equal ("Life : 1", Play.Text ("P_txt"));
		Assert.Equal (10, PlayerPrefs.GetInt ("Coin"));
		Play.Crash ();
		Engine.Run (1.5f);
		Assert.True (Shown ("LevelFailed"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalScore"));
	}

	[Fact]
	public void Time_up_shows_the_time_up_panel_with_the_score ()
	{
		Play.Level ();
		Play.Click ("hideTutorial");
		// 196 s on top of the 5 s wait passes the roughly 195 s that were left; the time text
		// stops at "0".
		Engine.Run (196);
		Assert.True (Shown ("TimeUp"));
		Assert.Equal ("Score : 0", Play.Text ("score_txt"));
		Assert.Equal ("0", Play.Text ("time_txt"));
	}

	[Fact]
	public void Pause_holds_time_and_Resume_goes_on ()
	{
		Play.Level ();
		Play.Click ("hideTutorial");
		Play.Click ("Pause");
		float left = timer.timeLeft;
		Engine.Run (3);
		Assert.True (Shown ("Paused"));
		// The time left stays exactly the same while paused.
		Assert.Equal (left, timer.timeLeft);
		Play.Click ("Resume");
		Engine.Run (1);
		// After Resume, one second of running takes about one second off the timer.
		Assert.InRange (timer.timeLeft, left - 1.1f, left - 0.9f);
		Assert.True (Shown ("Pause"));
	}

	[Fact]
	public void Escape_opens_the_quit_prompt_and_goes_back_and_Quit_app_opens_level_selection ()
	{
		Play.Level ();
		Play.Click ("hideTutorial");
		Engine.Key (KeyCode.Escape);
		Assert.True (Shown ("QuitPrompt"));
		// The quit prompt stops time by setting timeScale to 0, and closing it sets it back to 1.
		Assert.Equal (0, Time.timeScale);
		Engine.Key (KeyCode.Escape);
		Assert.True (Shown ("Pause"));
		Assert.Equal (1, Time.timeScale);
		Engine.Key (KeyCode.Escape);
		Play.Click ("warning_cancel");
		Assert.True (Shown ("Pause"));
		Engine.Key (KeyCode.Escape);
		Play.Click ("Quit_app");
		// During a level, Quit_app loads level selection instead of quitting.
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void After_a_level_Next_Retry_Level_and_Menu_load_their_scenes ()
	{
		Play.Level ();
		Play.Park ();
		Play.Click ("Next");
		Engine.Run (5);
		Assert.Equal ("LEVEL : 2", Play.Text ("Distance_mesh"));
		Play.Park ();
		Assert.Equal (2, PlayerPrefs.GetInt ("Car1Level"));
		Play.Click ("Retry");
		Engine.Run (5);
		// Retry reloads the same level with both parkings to go again.
		Assert.Equal ("P : 2", Play.Text ("parking_txt"));
		Play.Click ("Pause");
		Play.Click ("Menu");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Play.Levels ();
		Play.Click ("Level1");
		Engine.Run (5);
		Play.Click ("Pause");
		Play.Click ("Level");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void Ads_are_requested_and_shown_and_the_ad_image_opens_a_store_page ()
	{
		Play.Level (1, 6);
		// Log line endings are normalised so the check does not depend on the platform's newline.
		Assert.Contains ("AD: interstitial requested\n", Play.log.ToString ().Replace ("\r", ""));
		Assert.Single (Regex.Matches (Play.log.ToString (), "interstitial shown"));
		Play.Click ("hideTutorial");
		Play.Click ("Pause");
		// Pausing does not show a second interstitial.
		Assert.Single (Regex.Matches (Play.log.ToString (), "interstitial shown"));
		Assert.Equal ("ad" + RandomAd.AdNumber, GameObject.Find ("AD1").GetComponent<Image> ().overrideSprite.name);
		Play.Click ("AD1");
		Play.Click ("AD2");
		// Each ad image opens a store page, so two clicks give two OpenURL lines.
		Assert.Equal (2, Regex.Matches (Play.log.ToString (), "OpenURL https://play.google.com/store/apps/details\\?id=").Count);
		Play.Click ("Resume");
		Engine.Key (KeyCode.Escape);
		// Escape from play clears AdLoaded; on the next frame a new ad number is picked and its
		// sprite applied.
		Assert.False (RandomAd.AdLoaded);
		Engine.Frame ();
		Assert.Equal ("ad" + RandomAd.AdNumber, GameObject.Find ("AD1").GetComponent<Image> ().overrideSprite.name);
	}

	[Fact]
	public void FPS_meter_saves_fps_1_after_ten_fast_intervals_and_shows_green ()
	{
		Play.Level (1, 4);
		Assert.Equal (0, PlayerPrefs.GetInt ("fps"));
		Engine.Run (2);
		// After two more seconds the meter has measured enough to save fps as 1; a reading of
		// 50.00 shows in green.
		Assert.Equal (1, PlayerPrefs.GetInt ("fps"));
		Assert.Contains ("FPS: text \"50.00 FPS\" green", Play.Screen);
	}

	[Fact]
	public void Car_3_bought_and_driven_starts_its_level ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Coin", 20000);
		Play.Cars ();
		// Two steps right from car 1 reach car 3, which costs 20000.
		Play.Click ("right_bttn");
		Play.Click ("right_bttn");
		Play.Click ("Buy_bttn");
		Play.Click ("Drive_bttn");
		Engine.Run (1);
		Play.Click ("Level1");
		Engine.Run (5);
		Assert.True (GameObject.Find ("Car3"));
		Assert.Equal ("Life : 3", Play.Text ("P_txt"));
		Assert.InRange (timer.timeLeft, 194.9f, 195.1f);
	}
}
