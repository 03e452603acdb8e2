// A plain stand-in for the Unity engine, not Unity itself: the frame loop, coroutines, touches
// between colliders, scenes, time, input, saved prefs and the screen, plus the host's calls
// (Engine) that the start and the tests make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double wake;
		}

		// Builds a scene by name; the start and the tests set it to the project's layouts.
		public static Action<string> SceneBuilder;
		public static bool quit;
		internal static readonly List<Transform> roots = new List<Transform> ();
		internal static string pending, loading;
		internal static Texture drawn;
		static readonly List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static double clock;

		internal static IEnumerable<GameObject> Tree (GameObject g, bool activeOnly)
		{
			if (activeOnly && !g.activeSelf)
				yield break;
			yield return g;
			foreach (Transform child in g.transform.children.ToList ())
				foreach (GameObject d in Tree (child.gameObject, activeOnly))
					yield return d;
		}

		internal static List<GameObject> Active () => roots.ToList ().SelectMany (t => Tree (t.gameObject, true)).ToList ();

		static List<MonoBehaviour> Scripts () => Active ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		static bool Live (MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

		// Awake for the scripts of an object that is, or has just become, active.
		internal static void Wake (GameObject g)
		{
			if (!g.activeInHierarchy)
				return;
			foreach (MonoBehaviour m in Tree (g, true).SelectMany (d => d.components.OfType<MonoBehaviour> ()).ToList ())
				if (!m.awoken) {
					m.awoken = true;
					Send (m, "Awake");
				}
		}

		// Calls a script's message method by name, as the engine does; an exception is logged and play goes on.
		static void Send (Component c, string method, params object[] args)
		{
			if (!methods.TryGetValue ((c.GetType (), method), out MethodInfo m))
				methods [(c.GetType (), method)] = m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				Safe (() => m.Invoke (c, m.GetParameters ().Length == 0 ? null : args));
		}

		static void Safe (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				Console.WriteLine ((e as TargetInvocationException)?.InnerException ?? e);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (Step (r))
				routines.Add (r);
		}

		static bool Step (Routine r)
		{
			bool more = false;
			Safe (() => more = r.steps.MoveNext ());
			r.wake = clock + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			return more;
		}

		// One frame of 0.02 s: Start, Update, coroutines, touches, OnGUI, then a pending scene load.
		public static void Frame ()
		{
			loading = pending;
			pending = null;
			clock += Time.deltaTime;
			List<MonoBehaviour> scripts = Scripts ();
			foreach (MonoBehaviour m in scripts)
				if (!m.started && Live (m)) {
					m.started = true;
					Send (m, "Start");
				}
			foreach (MonoBehaviour m in scripts)
				if (m.started && Live (m))
					Send (m, "Update");
			foreach (Routine r in routines.ToList ())
				if (!r.owner || clock >= r.wake - 1e-5 && !Step (r))
					routines.Remove (r);
			Touch ();
			drawn = null;
			foreach (MonoBehaviour m in Scripts ())
				if (Live (m))
					Send (m, "OnGUI");
			if (loading != null) {
				foreach (Transform t in roots.ToList ())
					if (!t.gameObject.kept)
						Object.Destroy (t.gameObject);
				Application.loadedLevelName = loading;
				loading = null;
				SceneBuilder (Application.loadedLevelName);
			}
		}

		// Two active colliders nearer than their radii begin to touch; once a touch, again only after they part.
		static void Touch ()
		{
			List<Collider> all = Active ().SelectMany (g => g.components.OfType<Collider> ()).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || (a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
						continue;
					now.Add ((a, b));
					now.Add ((b, a));
					if (touching.Contains ((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						SendAll (a.gameObject, "OnTriggerEnter", b);
						SendAll (b.gameObject, "OnTriggerEnter", a);
					} else {
						SendAll (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						SendAll (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		static void SendAll (GameObject g, string method, object arg)
		{
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour> ().ToList ())
				Send (m, method, arg);
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / 0.02); i++)
				Frame ();
		}

		// A key pressed for one frame.
		public static void Key (KeyCode key)
		{
			Input.key = key;
			Frame ();
			Input.key = null;
		}

		// One finger moves dx pixels: the touch begins, and ends a frame later.
		public static void Swipe (float dx)
		{
			Input.touches = new [] { new Touch { phase = TouchPhase.Began, position = new Vector2 (Screen.width / 2, Screen.height / 2) } };
			Frame ();
			Input.touches = new [] { new Touch { phase = TouchPhase.Ended, position = new Vector2 (Screen.width / 2 + dx, Screen.height / 2) } };
			Frame ();
			Input.touches = new Touch[0];
		}

		// Presses the active, interactable button on the object of that name, then runs a frame.
		public static bool Click (string name)
		{
			Button button = Active ().Where (g => g.name == name).Select (g => g.GetComponent<Button> ()).FirstOrDefault (b => b && b.enabled && b.interactable);
			if (!button)
				return false;
			Safe (button.onClick.Invoke);
			Frame ();
			return true;
		}

		// The screen as text: each active object that shows something.
		public static string Describe ()
		{
			StringBuilder screen = new StringBuilder ("scene " + Application.loadedLevelName + "\n");
			if (drawn)
				screen.Append ("GUI: " + drawn.name + " over the whole screen\n");
			foreach (GameObject g in Active ()) {
				List<string> parts = new List<string> ();
				foreach (Component c in g.components)
					parts.Add (c switch {
						Text t => t.enabled ? $"text \"{t.text.Replace ("\n", "\\n")}\" {t.color}" : "text hidden",
						TextMesh t => $"text \"{t.text}\"",
						Image i => i.enabled ? "image " + ((i.overrideSprite ?? i.sprite)?.name ?? "shown") : "image hidden",
						Button b => b.interactable ? "pressable" : "not pressable",
						Renderer r when r.enabled => $"{r.material.color} at {g.transform.position} yaw {g.transform.eulerAngles.y:F0}",
						Collider _ => "collider at " + g.transform.position,
						Animation a => a.isPlaying ? "animation playing" : "animation stopped",
						_ => null
					});
				parts.RemoveAll (p => p == null);
				if (parts.Count > 0)
					screen.Append (g.name + ": " + string.Join ("; ", parts) + "\n");
			}
			return screen.ToString ();
		}

		// For the tests: an empty world, as at a new start.
		public static void Reset ()
		{
			roots.ToList ().ForEach (t => Object.Destroy (t.gameObject));
			routines.Clear ();
			touching.Clear ();
			pending = loading = null;
			quit = false;
			clock = 0;
			Time.timeScale = 1;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel => Engine.loading != null;
		// The scene loads at the end of the next frame.
		public static void LoadLevel (string name) => Engine.pending = name;
		public static void Quit () => Engine.quit = true;
		// There is no browser here: the address is printed.
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Input
	{
		internal static KeyCode? key;
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetKeyDown (KeyCode k) => key == k;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout;
	}

	public static class GUI
	{
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode) => Engine.drawn = image;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	// Saved in a plain text file in the working folder, so progress stays between runs as on a phone.
	public static class PlayerPrefs
	{
		const string Path = "playerprefs.txt";
		static Dictionary<string, string> saved;
		static Dictionary<string, string> Saved => saved ??= System.IO.File.Exists (Path) ? System.IO.File.ReadAllLines (Path).Select (l => l.Split ('\t', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();

		static string Get (string key, char type) => Saved.TryGetValue (key, out string v) && v [0] == type ? v.Substring (2) : null;

		static void Save () => System.IO.File.WriteAllLines (Path, Saved.Select (p => p.Key + "\t" + p.Value));

		static void Set (string key, char type, string value)
		{
			Saved [key] = type + ":" + value;
			Save ();
		}

		public static int GetInt (string key) => int.Parse (Get (key, 'i') ?? "0");
		public static float GetFloat (string key) => float.Parse (Get (key, 'f') ?? "0", CultureInfo.InvariantCulture);
		public static string GetString (string key) => Get (key, 's') ?? "";
		public static void SetInt (string key, int value) => Set (key, 'i', value.ToString ());
		public static void SetFloat (string key, float value) => Set (key, 'f', value.ToString (CultureInfo.InvariantCulture));
		public static void SetString (string key, string value) => Set (key, 's', value);

		public static void DeleteAll ()
		{
			Saved.Clear ();
			Save ();
		}
	}
}
