using UnityEngine;

public class ParkingTrigger : MonoBehaviour {
	public static GameObject PlayerCar;
	public static bool parked;

	void Start () {
		// A parking area that has just appeared is free, also after a level that ended parked.
		parked = false;
	}

	void OnTriggerEnter (Collider other) {
		// Only the player's car, towing a trolley, parks, and only on the highlighted area.
		if (other.gameObject == PlayerCar && GamePlay.trollyAttached && !parked && transform.GetChild (0).gameObject == GamePlay.parkingBG) {
			parked = true;
			GamePlay.parkingBG.GetComponent<Renderer> ().material.color = Color.green;
			GamePlay player_State = (GamePlay)FindObjectOfType (typeof(GamePlay));
			player_State.enemyDown ();
			player_State.LeveComplete ();
		}
	}

	void OnCollisionEnter (Collision collision) {
		// The player's car hitting the parked car costs a life.
		if (collision.gameObject == PlayerCar) {
			GamePlay player_State = (GamePlay)FindObjectOfType (typeof(GamePlay));
			player_State.StartCoroutine (player_State.collisioneffect ());
		}
	}
}
