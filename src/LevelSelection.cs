/*
 * Builds a level selection grid for the car stored under "car", unlocking level buttons up to that
 * car's saved progress and splitting them into pages of ten. Start disables every button except
 * the first, enables those up to the stored count, labels each one and hides all from the eleventh
 * on. levelBttn switches pages, swipes and arrow buttons move LevelNumber between 0 and 1, and
 * each Level method records its number under CurrentLevel before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public Image btnContainer;
	
	public float smooth;
	public static int LevelCompleted;
	public float minSwipeDistY; 
	public float minSwipeDistX;
	private Vector2 startPos;
	/// <summary>
	/// Copied from the "car" key in Start; it picks which progress key unlocks buttons.
	/// </summary>
	private int  carNumber;
	
	/// <summary>
	/// Holds 0 or 1; swipes and the arrow buttons move it, and the arrow buttons log it.
	/// </summary>
	private int LevelNumber;
	
	
	// Use this for initialization
	void Start () {
		carNumber= PlayerPrefs.GetInt ("car");
		// The loop starts at 1, so the first button keeps whatever interactable state it was
		// given.
		for (int i=1; i< btnContainer.transform.childCount; i++) {
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=false;			
		}
		// The stored value is the highest child index to enable, e.g. Car2Level 3 enables children
		// 0–3, levels 1–4. Any car other than 1–3 uses LevelCompleted.
		if (carNumber == 1) {
			for(int i=0;i<= PlayerPrefs.GetInt("Car1Level");i++)
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=true;
		} else if(carNumber == 2) {
			for(int i=0;i<= PlayerPrefs.GetInt("Car2Level");i++)
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=true;
		} else if(carNumber == 3) {
			for(int i=0;i<= PlayerPrefs.GetInt("Car3Level");i++)
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=true;
		}
		else {
			for(int i=0;i<= PlayerPrefs.GetInt("LevelCompleted");i++)
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=true;
				}
		transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("VolumeLevel");
		transform.GetComponent<AudioSource>().enabled = true;
		for (int j=0; j < btnContainer.gameObject.transform.childCount; j++) {
			// Each label reads "LEVEL" and j + 1 on two lines, so child 0 shows level 1; children
			// from index 10 on start hidden, leaving only the first page.
			if(j>=10) btnContainer.gameObject.transform.GetChild(j).gameObject.SetActive(false);
			btnContainer.gameObject.transform.GetChild(j).transform.GetChild(0).GetComponent<Text> ().text = "LEVEL \n" + (j+1);
		}

		}



	/// <summary>
	/// Every button is hidden first; page 1 then shows children 0–9 and page 2 shows the rest. Any
	/// other value leaves all hidden.
	/// </summary>
	public void levelBttn(int level)
	{
		for (int i=0;i<btnContainer.gameObject.transform.childCount;i++) {
						btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (false);
						if (level == 1 && i < 10) {
								btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (true);
						} else if (level == 2 && i >= 10) {
								btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (true);
						}
				}
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("Vehicleselect");
		}


		/*Swipe Event*/
		if (Input.touchCount > 0) 
				{
				    Touch touch = Input.touches[0];
				    switch(touch.phase)
				    {
				   case TouchPhase.Began:
				        startPos = touch.position;
				        break;
				    
				    case TouchPhase.Ended:
				        //swipe left or right
				        float swipeDistHorizontal = (new Vector3(0, touch.position.x , 0) - new Vector3(0, startPos.x, 0)).magnitude;
				        if (swipeDistHorizontal > minSwipeDistX) {
				            // Sign gives +1 for a rightward swipe and -1 for a leftward one.
				            float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
				            if (swipeValue > 0)         //right swipe
				            {
								// A right swipe moves from 1 to 0 and a left swipe from 0 to 1;
								// other swipes change nothing.
								if (LevelNumber == 1) {LevelNumber = 0;
												}
							}
				            else if (swipeValue < 0 && LevelNumber==0) {		//left swipe
							LevelNumber = 1;}
				        }
				        break;
				    }
				}

		}

	private void changeStat()
	{
	}
	 

	public void left_bttn()
	{
		Debug.Log (LevelNumber);
		if(LevelNumber == 1) { LevelNumber = 0;
			Debug.Log("left_bttn");
				}
		
	}
	public void right_bttn()
	{
		Debug.Log (LevelNumber);
		if(LevelNumber == 0) { LevelNumber = 1;
			Debug.Log("right_bttn");
				}
	}
	/// <summary>
	/// Every LevelN method stores its own number under CurrentLevel and loads the same scene,
	/// "Level1".
	/// </summary>
	public void Level1()
	{
		Debug.Log ("Load Level 1");
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		Application.LoadLevel ("Level1");
		
	}
	public void Level2()
	{
		Debug.Log ("Load Level 2");
		PlayerPrefs.SetInt ("CurrentLevel", 2);
		Application.LoadLevel ("Level1");
	}
	public void Level3()
	{
		Debug.Log ("Load Level 3");
		PlayerPrefs.SetInt ("CurrentLevel", 3);
		Application.LoadLevel ("Level1");
	}
	public void Level4()
	{
		Debug.Log ("Load Level 4");
		PlayerPrefs.SetInt ("CurrentLevel", 4);
		Application.LoadLevel ("Level1");
	}
	public void Level5()
	{
		Debug.Log ("Load Level 5");
		PlayerPrefs.SetInt ("CurrentLevel", 5);
		Application.LoadLevel ("Level1");
	}
	public void Level6()
	{
		Debug.Log ("Load Level 6");
		PlayerPrefs.SetInt ("CurrentLevel", 6);
		Application.LoadLevel ("Level1");
	}
	public void Level7()
	{
		Debug.Log ("Load Level 7");
		PlayerPrefs.SetInt ("CurrentLevel", 7);
		Application.LoadLevel ("Level1");
	}
	public void Level8()
	{
		Debug.Log ("Load Level 8");
		PlayerPrefs.SetInt ("CurrentLevel", 8);
		Application.LoadLevel ("Level1");
	}
	public void Level9()
	{
		Debug.Log ("Load Level 9");
		PlayerPrefs.SetInt ("CurrentLevel", 9);
		Application.LoadLevel ("Level1");
	}
	public void Level10()
	{
		Debug.Log ("Load Level 10");
		PlayerPrefs.SetInt ("CurrentLevel", 10);
		Application.LoadLevel ("Level1");
	}
	public void Level11()
	{
		Debug.Log ("Load Level 11");
		PlayerPrefs.SetInt ("CurrentLevel", 11);
		Application.LoadLevel ("Level1");
	}
	public void Level12()
	{
		Debug.Log ("Load Level 12");
		PlayerPrefs.SetInt ("CurrentLevel", 12);
		Application.LoadLevel ("Level1");
	}
	public void Level13()
	{
		Debug.Log ("Load Level 13");
		PlayerPrefs.SetInt ("CurrentLevel", 13);
		Application.LoadLevel ("Level1");
	}
	public void Level14()
	{
		Debug.Log ("Load Level 14");
		PlayerPrefs.SetInt ("CurrentLevel", 14);
		Application.LoadLevel ("Level1");
	}
	public void Level15()
	{
		Debug.Log ("Load Level 15");
		PlayerPrefs.SetInt ("CurrentLevel", 15);
		Application.LoadLevel ("Level1");
	}
	public void Level16()
	{
		Debug.Log ("Load Level 16");
		PlayerPrefs.SetInt ("CurrentLevel", 16);
		Application.LoadLevel ("Level1");
	}
	public void Level17()
	{
		Debug.Log ("Load Level 17");
		PlayerPrefs.SetInt ("CurrentLevel", 17);
		Application.LoadLevel ("Level1");
	}
	public void Level18()
	{
		Debug.Log ("Load Level 18");
		PlayerPrefs.SetInt ("CurrentLevel", 18);
		Application.LoadLevel ("Level1");
	}
	public void Level19()
	{
		Debug.Log ("Load Level 19");
		PlayerPrefs.SetInt ("CurrentLevel", 19);
		Application.LoadLevel ("Level1");
	}
	public void Level20()
	{
		Debug.Log ("Load Level 20");
		PlayerPrefs.SetInt ("CurrentLevel", 20);
		Application.LoadLevel ("Level1");
	}

	public void LevelSelection_Back()
	{
		Debug.Log ("Load Velect Selection Screen");
		Application.LoadLevel ("Vehicleselect");
	}
}
