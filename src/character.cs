using UnityEngine;
using System.Collections;

/// <summary>
/// Plays this object's animation after one second. One second later the gate starts turning toward
/// 90° about Y, each frame closing Time.deltaTime * smooth of the remaining rotation, and it stops
/// after five seconds.
/// </summary>
public class character : MonoBehaviour {

	public GameObject gate; 
	bool animationDone;
	Quaternion target ;
	public float smooth;
	void Start () {
		animationDone = true;
		target = Quaternion.Euler(0, 90, 0);
		StartCoroutine (playDriver ());
	}

	IEnumerator playDriver()
	{
		yield return new WaitForSeconds(1);
		transform.GetComponent<Animation>().Play();
		yield return new WaitForSeconds(1);
		animationDone = false;
				Debug.Log (animationDone);
		yield return new WaitForSeconds(5);
		animationDone = true;
		
	}
	// Update is called once per frame
	void Update () {

		if ( !animationDone) {gate.transform.rotation = Quaternion.Slerp(gate.transform.rotation, target, Time.deltaTime * smooth);}
		
	}
}
