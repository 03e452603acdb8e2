using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour {
	public static int currentLevel;
	public static float timeLeft;

	// Update is called once per frame
	void Update () {
		// While the level runs, the time left counts down on this Text. At 0 the level times out once.
		if (GamePlay.GameStart && timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				timeLeft = 0;
				((GamePlay)FindObjectOfType (typeof(GamePlay))).Timeup ();
			}
			GetComponent<Text> ().text = "" + (int)timeLeft;
		}
	}
}
