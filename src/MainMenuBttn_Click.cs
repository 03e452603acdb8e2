/*
 * Runs the main menu: on first launch it seeds default save values, then applies the saved volume
 * and shows the saved total score. Escape toggles a warning panel, and while that panel is open
 * play and Moregames do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBttn_Click : MonoBehaviour {
	[SerializeField]
	public GameObject warning_panel;
	public static int TotalScore; 
	public const float DefaultVolumeLevel = 0.5f;

	void Awake () {
	}

	// Use this for initialization
	void Start () {
		string isLoginOnce = PlayerPrefs.GetString ("_isLoginOnce");
		// Any value other than "True" counts as a first run, so car 1 becomes owned and selected,
		// volume is 0.5, and the controller and ad keys are set.
		if(isLoginOnce != "True") {
			PlayerPrefs.SetString ("_isLoginOnce", "True");
			PlayerPrefs.SetInt ("car", 1);
			PlayerPrefs.SetInt ("car1", 1);
			PlayerPrefs.SetInt ("Controller", 0);
			PlayerPrefs.SetFloat ("VolumeLevel",DefaultVolumeLevel );
			PlayerPrefs.SetString ("AD", "True");
		}
		if (isLoginOnce == "True") {
			print (" isLoginOnce " + isLoginOnce);
		}
		Debug.Log (PlayerPrefs.GetFloat("VolumeLevel"));
		transform.GetComponent<AudioSource>().volume =  PlayerPrefs.GetFloat("VolumeLevel");
		transform.GetComponent<AudioSource>().enabled = true;
		TotalScore = PlayerPrefs.GetInt ("TotalScore");

		Text scoreTxt = GameObject.Find ("ScoreText").GetComponent<Text> ();
		scoreTxt.text = "Score : " + TotalScore;
	}

	public void warning_cancel()
	{
		warning_panel.SetActive (false);
	}
	public void removeSaveData()
	{
		PlayerPrefs.DeleteAll ();
		// Rerunning Start after clearing everything seeds the first-run defaults again.
		Start ();
	}
	public void Quit_app()
	{
		Application.Quit();
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(warning_panel.activeSelf){
				warning_panel.SetActive(false);
			}
			else warning_panel.SetActive(true);}
	}

	public void play()
	{
		if (!warning_panel.activeSelf)
		 Application.LoadLevel ("Vehicleselect");
	}
	
	public void Moregames()
	{
		if (!warning_panel.activeSelf)
		 Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
}
