using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the splash for 3.5 seconds, then loads MainMenu.
/// </summary>
public class Splash : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine (Wait());
	}
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(3.5f);
		Application.LoadLevel("MainMenu");
	}
}
