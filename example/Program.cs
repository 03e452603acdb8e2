// The start: does the host's part. It builds the scenes from src/Scenes.cs, loads Splash, and runs
// the engine stand-in on typed commands, one a line, until quit, the end of input or Application.Quit.
using System;
using System.Globalization;
using UnityEngine;

Engine.SceneBuilder = Scenes.Load;
Application.LoadLevel ("Splash");
Engine.Frame ();
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
	string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		switch (word [0]) {
		case "wait":
			Engine.Run (float.Parse (word [1], CultureInfo.InvariantCulture));
			break;
		case "click":
			if (!Engine.Click (word [1]))
				Console.WriteLine ("no pressable button " + word [1]);
			break;
		case "key":
			Engine.Key (Enum.Parse<KeyCode> (word [1]));
			break;
		case "swipe":
			Engine.Swipe (float.Parse (word [1], CultureInfo.InvariantCulture));
			break;
		case "drive":
			CarController car = (CarController)UnityEngine.Object.FindObjectOfType (typeof(CarController));
			if (!car)
				Console.WriteLine ("no car to drive here");
			else {
				car.Drive (float.Parse (word [1], CultureInfo.InvariantCulture), float.Parse (word [2], CultureInfo.InvariantCulture));
				Engine.Frame ();
			}
			break;
		case "screen":
			Console.Write (Engine.Describe ());
			break;
		default:
			throw new FormatException ();
		}
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
		Console.WriteLine ("commands: wait S | click NAME | key Escape | swipe DX | drive X Z | screen | quit");
	}
}
