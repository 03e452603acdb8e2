/*
 * Load is the engine's scene builder: it turns a scene name into a call to the public static
 * method of the same name, and that method creates the scene's objects. Each layout is built
 * through Add, which makes an object, optionally parents it and attaches one component. Buttons
 * are built through Bttn, which sends a click to the handler's method named like the object unless
 * a lambda is given. Templates and panels are built while active and switched off last.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes' layouts, in place of the editor's scene files: each method builds with Unity's API
/// the objects, names, tags, fields and button wiring that the scripts look up. There is no art:
/// sprites and textures are blank, named placeholders. A button's object is named after its handler.
/// </summary>
public static class Scenes {
	public static void Load (string scene) {
		// The name must match a public method of this class exactly. For any other name GetMethod
		// gives null and Invoke on it throws, so the load fails.
		typeof(Scenes).GetMethod (scene).Invoke (null, null);
	}

	/// <summary>
	/// The object starts as a root and is only then moved under the parent. AddComponent runs Awake
	/// at once when the object is active.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null) where T : Component, new() {
		GameObject item = new GameObject (name);
		if (parent)
			item.transform.parent = parent.transform;
		return item.AddComponent<T> ();
	}

	static Button Bttn (string name, GameObject parent, object handler, UnityAction click = null) {
		Button button = Add<Button> (name, parent);
		// Without click, the handler needs a parameterless void instance method spelled exactly
		// like the object's name, or CreateDelegate throws ArgumentException. With click given,
		// the name only labels the object for Engine.Click.
		button.onClick.AddListener (click ?? (UnityAction)Delegate.CreateDelegate (typeof(UnityAction), handler, name));
		return button;
	}

	static Sprite Blank (string name) {
		// The name is set afterwards because Sprite.Create takes it from the texture, which has
		// none here; Describe prints it for images.
		Sprite sprite = Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), Vector2.zero);
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// Engine.Touch sends OnTriggerEnter when either of two touching colliders is a trigger, and
	/// OnCollisionEnter only when both are solid.
	/// </summary>
	static GameObject Hit (string name, GameObject parent, float radius, bool isTrigger) {
		Collider collider = Add<Collider> (name, parent);
		collider.radius = radius;
		collider.isTrigger = isTrigger;
		return collider.gameObject;
	}

	public static void Splash () {
		Add<global::Splash> ("Splash");
		Add<LoadingScreen> ("LoadingScreen").loadingTexture = new Texture2D (1, 1) { name = "loadingTexture" };
		Add<Others> ("Others");
	}

	public static void MainMenu () {
		MainMenuBttn_Click menu = Add<MainMenuBttn_Click> ("MainMenu");
		menu.gameObject.AddComponent<AudioSource> ();
		menu.warning_panel = new GameObject ("warning_panel");
		Bttn ("warning_cancel", menu.warning_panel, menu);
		Bttn ("Quit_app", menu.warning_panel, menu);
		// The panel is hidden after its two buttons exist, so Engine.Click cannot find them until
		// it is shown again.
		menu.warning_panel.SetActive (false);
		Bttn ("play", null, menu);
		Bttn ("Moregames", null, menu);
		Bttn ("removeSaveData", null, menu);
		Add<Text> ("ScoreText");
	}

	public static void Vehicleselect () {
		CarSelection cars = Add<CarSelection> ("CarSelection");
		cars.smooth = 5;
		cars._Camera = new GameObject ("_Camera");
		cars._Camera.transform.position = new Vector3 (-245.8f, 3, -12);
		Bttn ("bus_1", null, cars, () => cars.busselection (1));
		Bttn ("bus_2", null, cars, () => cars.busselection (2));
		foreach (string handler in new[] { "left_bttn", "right_bttn", "Drive_bttn", "Back_bttn", "Select_bttn" })
			Bttn (handler, null, cars);
		cars.buy = Bttn ("Buy_bttn", null, cars);
		cars.buy.gameObject.AddComponent<Image> ();
		cars.TotalCoin = Add<Text> ("TotalCoin");
		cars.insufficient = Add<Text> ("insufficient", new GameObject ("insufficient_panel"));
		cars.insufficient.text = "Not enough coins";
		cars.lockIcon = new[] { Add<Image> ("lockIcon") };
		cars.CostText = new GameObject[3];
		for (int i = 0; i < 3; i++)
			cars.CostText [i] = Add<TextMesh> ("CostText" + i).gameObject;
		character driver = Add<character> ("driver");
		driver.smooth = 1;
		driver.gameObject.AddComponent<Animation> ();
		driver.gate = Add<Renderer> ("gate").gameObject;
	}

	public static void LevelSelection () {
		global::LevelSelection levels = Add<global::LevelSelection> ("LevelSelection");
		levels.gameObject.AddComponent<AudioSource> ();
		levels.minSwipeDistX = levels.minSwipeDistY = 100;
		levels.btnContainer = Add<Image> ("btnContainer");
		// Each of the 20 buttons binds to a handler named Level1 to Level20 and carries a child
		// Text named Label.
		for (int i = 1; i <= 20; i++)
			Add<Text> ("Label", Bttn ("Level" + i, levels.btnContainer.gameObject, levels).gameObject);
		Bttn ("levelBttn1", null, levels, () => levels.levelBttn (1));
		Bttn ("levelBttn2", null, levels, () => levels.levelBttn (2));
		foreach (string handler in new[] { "left_bttn", "right_bttn", "LevelSelection_Back" })
			Bttn (handler, null, levels);
	}

	public static void Level1 () {
		GamePlay game = Add<GamePlay> ("GamePlay");
		game.gameObject.AddComponent<AudioSource> ();
		game.gameObject.AddComponent<AD> ();
		game.arrow = new GameObject ("arrow");
		game.arrow.transform.parent = game.transform;
		game.shadow = new GameObject ("shadow");
		game.Force = new GameObject ("Force");
		new GameObject ("ParkingArea");

		game.Players = new GameObject[4];
		game.joint = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			GameObject car = game.Players [i] = Hit ("Car" + (i + 1), null, 1.5f, false);
			car.tag = "Player";
			car.AddComponent<Rigidbody> ();
			car.AddComponent<CharacterJoint> ();
			car.AddComponent<CarController> ();
			car.AddComponent<CarAudio> ();
			GameObject hitch = game.joint [i] = Hit ("car_hitch", car, 0.5f, true);
			hitch.AddComponent<JointTrolly> ();
			hitch.AddComponent<Rigidbody> ();
			// The hitch was parented while the car sat at the origin, so its local offset is zero
			// and it moves with the car. For i = 2, both end at (-100, 0, 40).
			car.transform.position = new Vector3 (-100, 0, 20 * i);
		}

		// Templates that GamePlay copies: a trolley with its hitch, and a parking area whose child 0 is
		// the background, with a parked car beside it.
		GameObject trolly = new GameObject ("trolly");
		trolly.AddComponent<Rigidbody> ();
		Hit ("trolly_hitch", trolly, 1, true).tag = "trolly";
		// Inactive templates neither touch nor run scripts, and Copy keeps activeSelf, so their
		// copies also start inactive.
		trolly.SetActive (false);
		game.trolly = new[] { trolly };
		GameObject area = Hit ("parking_area", null, 2, true);
		area.AddComponent<ParkingTrigger> ();
		Add<Renderer> ("parking_bg", area);
		GameObject parkedCar = Hit ("parked_car", area, 1.5f, false);
		parkedCar.AddComponent<ParkingTrigger> ();
		// Eight units away is more than the radii 2 + 1.5, so the area and the parked car never
		// touch each other. A player car hitting the solid parked car gets OnCollisionEnter, not a
		// trigger.
		parkedCar.transform.localPosition = new Vector3 (0, 0, 8);
		area.SetActive (false);
		game.Enemy_ = new[] { area };

		game._EnemyPosition = new GameObject ("_EnemyPosition");
		// Thirty markers lie along x at 0, 20, … 580. Their parent stays at the origin, so local
		// and world positions agree.
		for (int i = 0; i < 30; i++)
			Add<Renderer> ("point" + i, game._EnemyPosition).transform.position = new Vector3 (20 * i, 0, 0);

		Add<Image> ("CollisionSprite");
		Add<Text> ("FPS").gameObject.AddComponent<HUDFPS> ();
		foreach (string hud in new[] { "P_txt", "parking_txt", "coin_txt", "Distance_mesh" })
			Add<Text> (hud);
		Add<Text> ("time_txt").gameObject.AddComponent<timer> ();

		string[] panels = { "LevelComplete", "LevelFailed", "LastLevel", "Paused", "TimeUp", "HUD", "Countdown", "Empty", "QuitPrompt", "Controls", "Tutorial", "MoreLife" };
		// This array runs parallel to panels: entry i holds the space-separated handler names of
		// panel i's buttons, and an empty entry gives none.
		string[] buttons = { "Next Retry Level Menu", "Retry Level Menu", "Level Menu", "Resume Retry Level Menu AD1 AD2", "Retry Level Menu", "ditachTrolly", "", "", "warning_cancel Quit_app AD1 AD2", "Pause", "hideTutorial", "getMoreLife cancelMoreLife" };
		Sprite[] ads = new Sprite[8];
		for (int i = 0; i < 8; i++)
			ads [i] = Blank ("ad" + i);
		game.UI = new GameObject[12];
		for (int i = 0; i < 12; i++) {
			GameObject panel = game.UI [i] = new GameObject (panels [i]);
			// Only LevelComplete, LevelFailed, LastLevel and TimeUp get a score text, and it is
			// added before their buttons.
			if (i == 0 || i == 1 || i == 2 || i == 4)
				Add<Text> ("score_txt", panel);
			foreach (string handler in buttons [i].Split (' ', StringSplitOptions.RemoveEmptyEntries)) {
				Button button = Bttn (handler, panel, game);
				if (handler == "AD1") {
					button.gameObject.AddComponent<Image> ();
					// The Paused and QuitPrompt panels each get one AD1, and both share the same
					// ads array.
					button.gameObject.AddComponent<RandomAd> ().AdList = ads;
				}
			}
		}
		// HUD (index 5) gets no score text, so its child 0 is its only button, ditachTrolly.
		game.ditachButton = game.UI [5].transform.GetChild (0).GetComponent<Button> ();
		game.ditachButton.interactable = false;
		game.ditachButtonTxt = Add<Text> ("ditachButtonTxt", game.ditachButton.gameObject);
		game.ditachButtonTxt.text = "Detach";
		game.ditachButtonTxt.enabled = false;
		game.UI [6].AddComponent<Image> ();
		game.StartSprite = new[] { Blank ("StartSprite0"), Blank ("StartSprite1") };
		game.tut = new[] { Add<Image> ("tut0", game.UI [10]).gameObject, Add<Image> ("tut1", game.UI [10]).gameObject };
		// The panels are hidden only now, after every child exists. Until a panel is shown, its
		// buttons cannot be clicked.
		foreach (GameObject panel in game.UI)
			panel.SetActive (false);
	}
}
