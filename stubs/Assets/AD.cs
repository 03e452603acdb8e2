// A stand-in for the interstitial ad service, not the service itself: no network; a request loads
// one ad, and a show shows it (a printed line) only while one is loaded.
using UnityEngine;

public class AD : MonoBehaviour
{
	bool loaded;

	public void RequestInterstitial ()
	{
		loaded = true;
		Debug.Log ("AD: interstitial requested");
	}

	public void ShowInterstitial ()
	{
		if (loaded)
			Debug.Log ("AD: interstitial shown");
		loaded = false;
	}
}
