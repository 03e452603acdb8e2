using System;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Shows a random sprite from AdList whenever the static AdLoaded flag is false. Range excludes its
/// upper bound, so the index is 0 to Length-1.
/// </summary>
public class RandomAd : MonoBehaviour {
	public Sprite[] AdList;
	public static int AdNumber;
	public static bool AdLoaded;
	int randomNumber;
	int nextValue;
	bool newValue;
	
	void Start () {
		AdLoaded = false;
	}
	
	
	void Update () {
		if (!AdLoaded)
		{
			loadAd();
		}
	}
	
	void loadAd()
	{
		AdNumber = UnityEngine.Random.Range (0, AdList.Length);
		gameObject.GetComponent<Image>().overrideSprite = AdList[AdNumber];
		AdLoaded = true;
	}
	
}
