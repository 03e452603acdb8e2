/*
 * Runs a car selection screen that shows one car at a time, buys locked cars with saved coins and
 * stores the car to drive. carNumber is the shared index into iconOnOff and price. Start and each
 * handler that changes carNumber call checkLockIcon, which rereads the car1–car4 flags from
 * PlayerPrefs and shows or hides the lock, buy button and price labels. Update eases the camera
 * toward the shown car and redraws the coin total every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{

	public GameObject _Camera;
	private float posY;
	private float posZ;
	private Vector3 newPosition;
	public float smooth;
	private Button carButton1;
	private Button carButton2;
	private Button carButton3;

	public static string player_car;
	public static int carNumber;

	/// <summary>
	/// Index 0 is never read; entries 1–4 hold each car's unlock flag, where 1 means owned.
	/// </summary>
	private int[] iconOnOff = {0, 1,1, 1, 1 };
	private int totalCoins ;
	/// <summary>
	/// The price of car n is price[n]. Car 1 costs 0, car 2 10000, car 3 20000 and car 4 30000.
	/// </summary>
	int[] price = { 0, 0,10000, 20000, 30000 };

	public Text TotalCoin;
	public Text insufficient;
	public UnityEngine.UI.Image[] lockIcon;
	public Button buy;
	public GameObject[] CostText;

	void Awake ()
	{
	}
	// Use this for initialization
	void Start ()
	{
		posY = _Camera.transform.position.y;
		posZ = _Camera.transform.position.z;

		totalCoins = PlayerPrefs.GetInt ("Coin");

		iconOnOff[1] = PlayerPrefs.GetInt("car1");
		iconOnOff[2] = PlayerPrefs.GetInt("car2");
		iconOnOff[3] = PlayerPrefs.GetInt("car3");
		iconOnOff[4] = PlayerPrefs.GetInt("car4");

		carButton1 = GameObject.Find ("bus_1").GetComponent<Button> ();
		carButton2 = GameObject.Find ("bus_2").GetComponent<Button> ();
		carNumber = PlayerPrefs.GetInt ("PlayerCar");
		// Whatever PlayerPrefs holds, the screen opens on car 1.
		carNumber = 1;

		checkLockIcon ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		changeStat ();
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
		}
		totalCoins = PlayerPrefs.GetInt ("Coin");
		TotalCoin.text = totalCoins + "";
	}

	void changeStat ()
	{
		// Only cars 1 and 2 have camera targets; for 3 and 4 the camera keeps heading to the last
		// one. Lerp covers smooth * deltaTime of the gap each frame, e.g. smooth 2 at 50 fps
		// closes 4%.
		Vector3 firstBusPos = new Vector3( -245.8f, posY,posZ);
		Vector3 secondBusPos = new Vector3( -216.3f, posY,posZ);

		if (carNumber == 1) {
			newPosition = firstBusPos;
			carButton1.interactable = false;
			carButton2.interactable = true;
		} else if (carNumber == 2) {
			newPosition = secondBusPos;
			carButton1.interactable = true;
			carButton2.interactable = false;
		}

				_Camera.transform.position = Vector3.Lerp (_Camera.transform.position, newPosition, smooth * Time.deltaTime);
	}
	 
	public void left_bttn()
	{
		// Stepping stays within cars 1–4; at either end nothing changes and no refresh runs.
		if (carNumber > 1) {
			carNumber--;
			checkLockIcon();
		}
	}
	public void right_bttn()
	{
		if (carNumber < 4) {
			carNumber++;
			checkLockIcon();
		}
	}
	public void busselection(int busNumber)
	{
		// busNumber indexes iconOnOff and price as given, so it must be 1–4.
		carNumber = busNumber;
		checkLockIcon ();
	}
	public void Drive_bttn()
	{
		// The car key is written only for an unlocked car; otherwise it keeps its old value, and
		// the scene loads either way.
		if(carNumber==1 && iconOnOff[carNumber]==1) {
		PlayerPrefs.SetInt ("car", 1);

		} 
		if(carNumber==2 && iconOnOff[carNumber]==1) {
		PlayerPrefs.SetInt ("car", 2);

		} 
		if(carNumber==3 && iconOnOff[carNumber]==1) {
		PlayerPrefs.SetInt ("car", 3);
				
	}	 
		if(carNumber==4 && iconOnOff[carNumber]==1) {
		PlayerPrefs.SetInt ("car", 4);
				
	}

		Application.LoadLevel ("LevelSelection");

	}

	
	public void Buy_bttn()
	{
		// Example: 25000 coins and car 3 at 20000 saves 5000, sets car3 to 1, and the refresh then
		// hides the buy controls.
		if (totalCoins >= price [carNumber]) {
			int finalCoins = totalCoins - price [carNumber];
			PlayerPrefs.SetInt ("Coin", finalCoins);

			if (carNumber == 1) {
				PlayerPrefs.SetInt ("car1", 1);
			} 
			if (carNumber == 2) {
				PlayerPrefs.SetInt ("car2", 1);
			} 
			if (carNumber == 3) {
				PlayerPrefs.SetInt ("car3", 1);
			} 
			if (carNumber == 4) {
				PlayerPrefs.SetInt ("car4", 1);
			} 
					checkLockIcon ();
					TotalCoin.text = "" + finalCoins;
		} else {
					// The next checkLockIcon call hides this panel again.
					insufficient.transform.parent.gameObject.SetActive (true);
	}

	}
	public void Select_bttn()
	{
		Debug.Log ("Select_bttn");

	}
	
	public void Back_bttn()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void checkLockIcon()
	{
		insufficient.transform.parent.gameObject.SetActive (false);
		iconOnOff[1] = PlayerPrefs.GetInt("car1");
		iconOnOff[2] = PlayerPrefs.GetInt("car2");
		iconOnOff[3] = PlayerPrefs.GetInt("car3");
		iconOnOff[4] = PlayerPrefs.GetInt("car4");
		if (iconOnOff [carNumber] == 1) {
			lockIcon [0].enabled = false;
			buy.interactable = false;
			buy.image.enabled = false;
			CostText[0].SetActive(false);
			CostText[1].SetActive(false);
			CostText[2].SetActive(false);
		} else {

			// The cost labels are switched on only for car 2, and all three labels show the
			// shown car's price.
			if(carNumber==2)
			{
				CostText[0].SetActive(true);
				CostText[1].SetActive(true);
				CostText[2].SetActive(true);
			}
			CostText[0].GetComponent<TextMesh>().text = price [carNumber] + "";
			CostText[1].GetComponent<TextMesh>().text = price [carNumber] + "";
			CostText[2].GetComponent<TextMesh>().text = price [carNumber] + "";
			lockIcon [0].enabled = true;
			buy.interactable = true;
			buy.image.enabled = true;
				}
	}
	public void storeBttn()
	{
	}

}
