// A plain stand-in for Unity's UI and events, not Unity itself: only the members the game's
// scripts and scene layouts use.
namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener (UnityAction call) => calls += call;
		public void Invoke () => calls?.Invoke ();
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int resizeTextMaxSize;
		public bool resizeTextForBestFit;
		public HorizontalWrapMode horizontalOverflow;
	}

	public class Image : Graphic
	{
		public Sprite sprite, overrideSprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent ();
		public Image image => GetComponent<Image> ();
	}
}
