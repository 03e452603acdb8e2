/*
 * Logs each count 0–9 with its parity.
 */
using UnityEngine;

public class Others : MonoBehaviour {

	void Start () {
		
		for (int count = 0; count<10 ; count ++) {
			Debug.Log(count%2 +" " + count);

		}
	}

	void Update () {
		

	}
}
