using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Plays the game as the start does: the project's scene layouts on the engine stand-in, from Splash.
static class Play
{
	public static StringWriter log;

	// A new run of the program; saved prefs are kept only when asked.
	public static void Start (bool keepSaved = false)
	{
		Engine.Reset ();
		HUDFPS.fpsCount = 0;
		if (!keepSaved)
			PlayerPrefs.DeleteAll ();
		Console.SetOut (log = new StringWriter ());
		Engine.SceneBuilder = Scenes.Load;
		Application.LoadLevel ("Splash");
		Engine.Frame ();
	}

	public static void Menu (bool keepSaved = false)
	{
		Start (keepSaved);
		Engine.Run (4);
	}

	public static void Cars ()
	{
		Click ("play");
		Engine.Run (1);
	}

	public static void Levels ()
	{
		Cars ();
		Click ("Drive_bttn");
		Engine.Run (1);
	}

	// Level n with car 1, as the newest level reached, after the first wait seconds.
	public static void Level (int n = 1, float wait = 5)
	{
		Menu ();
		Enter (n, wait);
	}

	// From the main menu into level n with car 1, as the newest level reached.
	public static void Enter (int n = 1, float wait = 5)
	{
		PlayerPrefs.SetInt ("Car1Level", n - 1);
		Levels ();
		if (n > 10)
			Click ("levelBttn2");
		Click ("Level" + n);
		Engine.Run (wait);
	}

	public static void Click (string name) => Assert.True (Engine.Click (name), "press " + name);

	public static string Text (string name) => GameObject.Find (name).GetComponent<Text> ().text;

	public static string Screen => Engine.Describe ();

	public static void Drive (float x, float z)
	{
		((CarController)UnityEngine.Object.FindObjectOfType (typeof(CarController))).Drive (x, z);
		Engine.Frame ();
	}

	public static void Drive (GameObject target) => Drive (target.transform.position.x, target.transform.position.z);

	// Hitches the shown trolley and tows it onto the highlighted parking area.
	public static void Park ()
	{
		Drive (GameObject.Find ("trolly_hitch"));
		Drive (GamePlay.parkingBG.transform.parent.gameObject);
	}

	// Drives into a parked car and away again.
	public static void Crash ()
	{
		Drive (GameObject.Find ("parked_car"));
		Drive (-500, -500);
	}
}
