// A plain stand-in for the Unity engine, not Unity itself: objects, components and the
// hierarchy, doing for the game's scripts what the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed or missing object tests false, as in Unity.
		public static implicit operator bool (Object o) => o is not null && !o.destroyed;

		public static void Destroy (Object obj)
		{
			// Only a GameObject is destroyed here, and at once. Unity also removes a single
			// Component passed in and delays destruction to the end of the frame.
			if (obj is not GameObject g || g.destroyed)
				return;
			g.transform.parent?.children.Remove (g.transform);
			Engine.roots.Remove (g.transform);
			foreach (GameObject d in Engine.Tree (g, false)) {
				d.destroyed = true;
				d.components.ForEach (c => c.destroyed = true);
			}
		}

		public static void DontDestroyOnLoad (Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		public static Object FindObjectOfType (Type type) => Engine.Active ().SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);

		// Copies the object with its children and components; each Renderer gets its own Material.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy ((GameObject)original, null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where (c => c is not Transform)) {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				if (k is MonoBehaviour m)
					m.awoken = m.started = false;
				if (k is Renderer r)
					r.material = new Material { color = r.material.color };
				copy.components.Add (k);
			}
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.roots.Add (transform);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			// Only Awake is sent here. Unity also calls OnEnable or OnDisable when activity
			// changes.
			Engine.Wake (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			Engine.Wake (this);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
		public Component GetComponent (string type) => components.FirstOrDefault (c => c.GetType ().Name == type);

		// Finds an active object by name.
		public static GameObject Find (string name) => Engine.Active ().FirstOrDefault (g => g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
		public Component GetComponent (string type) => gameObject.GetComponent (type);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				(parentTransform?.children ?? Engine.roots).Remove (this);
				parentTransform = value;
				(value?.children ?? Engine.roots).Add (this);
				position = p;
				rotation = r;
			}
		}
		/// <summary>
		/// The parent's scale is ignored here, unlike Unity, whose world position includes it.
		/// </summary>
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.inverse * value;
		}
		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler (value.x, value.y, value.z);
		}
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];

		// Turns the forward (z) axis toward the target; at the target's own position it stays as it is.
		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 0)
				rotation = Quaternion.Euler (-MathF.Asin (d.y / d.magnitude) * 180 / MathF.PI, MathF.Atan2 (d.x, d.z) * 180 / MathF.PI, 0);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs the routine to its first yield; the engine goes on with it each frame.
		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
		public static void print (object message) => Debug.Log (message);
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float drag;
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
	}

	// The stand-in's own radius: two colliders touch when their positions are nearer than their radii.
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 1;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// Here isPlaying stays true for good, while in Unity it turns false when the clip ends.
		/// </summary>
		public bool Play () => isPlaying = true;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
