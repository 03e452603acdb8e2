using UnityEngine;

public class LoadingScreen : MonoBehaviour 
{
	public Texture loadingTexture;
	private bool loading = true;
	// Use this for initialization
	void Awake () 
	{
		// The object survives scene changes so it can cover later loads.
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Application.isLoadingLevel) 
		{
			loading = true;
		}
		else 
		{
			loading = false;
		}
	}

	void OnGUI()
	{
		if (loading) 
		{
			// The texture is stretched over the whole screen for as long as a level is loading.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingTexture, ScaleMode.StretchToFill);
		}
	}
}
