/*
 * Runs the in-level HUD. Each frame it counts oxygen down as the remaining time and fails the
 * level at zero, while damage shrinks a health bar that goes green, yellow, then red and also
 * fails the level when empty. Level end goes through GameCompleted or GameFailed, which share
 * ref_gameStatus, so whichever comes first shows its panel and the other returns. Pause, resume,
 * home, restart and next run through a coroutine that also triggers ads on the object named Admob.
 * Medkits counted in PlayerPrefs refill health and add oxygen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class UIController : MonoBehaviour {
	
	public GameObject ChangeModeButton;
	/// <summary>
	/// Seconds of oxygen left. Update subtracts scaled delta time, so the count stops while
	/// Time.timeScale is 0 during pause.
	/// </summary>
	public float oxygen_Value;
	public Text Remaining_Time;
	public Image ref_crossHair;
	public AudioSource ref_oxygenSoud;
	public GameObject ref_skip;
	public GameObject ref_LoadingScreen;
	/// <summary>
	/// Index 0 is the pause panel, 1 the level-complete panel and 2 the level-failed panel.
	/// </summary>
	public GameObject[] ref_gameStatusPanel;
	public GameObject[] ref_objs_To_Hide;

	/// <summary>
	/// Pulsed true for 0.1 s by jump so other code can poll it.
	/// </summary>
	[HideInInspector]
	public bool can_Jump= false;
	bool can_Click = true;

	bool can_call_Status = true;

	public GameObject ref_painObj;
	public Text ref_ammos_Info;
	public Image ref_HealthBar;
	public Image ref_OxygenBar;
	public GameObject[] ref_basicUI;
	public GameObject ref_damgaeFader;
	public Text ref_availble_HealthTEXT;

	/// <summary>
	/// Set while the fire button is held; lastFireTime holds the time of the last FireG call.
	/// </summary>
	bool canFire = false;
	float lastFireTime;
	int weaponIndex;

	/// <summary>
	/// None while playing. Winning and losing both set Complete, which blocks pausing and any
	/// further end-of-level handling.
	/// </summary>
	public enum GameStatus {None, Running, Complete}
	public GameStatus ref_gameStatus;

	void Awake () {


		if(Singleton<Game_Controller>.Instance.ref_soundController != null)
		{

			Singleton<Game_Controller>.Instance.ref_soundController.ref_AudioSourceBG.Stop();
		}

	}

	// Use this for initialization
	void Start ()
	{
		// Both keys are zeroed each time a level starts.
		PlayerPrefs.SetInt ("resetstate",0);
		PlayerPrefs.SetInt ("effect",0);
		Singleton<Game_Controller>.Instance.ref_UIController = this;
		weaponIndex= 0;
		
		ref_HealthBar.color = Color.green;
		update_Health ();

	}

	void disableObjectsForGameFail_VIDEO ()
	{
		
		foreach (GameObject g in ref_objs_To_Hide) {

			g.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {

		// At 12.7 the label shows 12. Once the value reaches 0, GameFailed runs every frame, but
		// its Complete guard lets only the first call act.
		oxygen_Value -= Time.deltaTime;
		if (oxygen_Value > 0) {
			Remaining_Time.text = string.Empty + (int)oxygen_Value;
		} else {

			GameFailed ();
		}


		if (Input.GetKeyDown (KeyCode.F)) {
			FireG();
		}


		// While fire is held, FireG repeats whenever more than 0.27 s have passed since the last
		// call. The check runs once per frame, so the rate also depends on frame timing.
		if (canFire && Time.time - lastFireTime > 0.27f )
		{
			FireG ();
			
			
		}

		// GetKey is true on every frame the key is held, so the sound repeats. The activeSelf
		// check keeps the pause from reopening while its panel is showing.
		if (Input.GetKey (KeyCode.Escape)) {
			if(Singleton<Game_Controller>.Instance.ref_soundController != null)
			{
				Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
				
			}
			
			if (ref_gameStatus.Equals (GameStatus.None) && !ref_gameStatusPanel [0].activeSelf) {


				GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_custom_Video();
				Time.timeScale = 0;
				ref_gameStatusPanel [0].SetActive (true);

			}

		}
	}


	public void play_whistle ()
	{
		if(Singleton<Game_Controller>.Instance.ref_soundController != null)
		{
			
			Singleton<Game_Controller>.Instance.ref_soundController.play_whistle_fishes();
			
		}
	}

	private void GameCompleteVoiceOver ()
	{
		if(Singleton<Game_Controller>.Instance.ref_soundController != null)
		Singleton<Game_Controller>.Instance.ref_soundController.playGameComplete ();
	}


	public void GameCompleted ()
	{
		if (ref_gameStatus.Equals (GameStatus.Complete)) {
			
			return;
			
		}

		Invoke ("GameCompleteVoiceOver", 2.0f);

		Invoke ("GameComplete", 7);

		ref_gameStatus = GameStatus.Complete;
	}

	/// <summary>
	/// Shares the Complete guard with GameCompleted, so a failure after a win, or a second failure,
	/// is ignored. The fail panel opens 0.24 s later.
	/// </summary>
	public void GameFailed ()
	{
		if (ref_gameStatus.Equals (GameStatus.Complete)) {
			
			return;
			
		}


		can_call_Status = false;
	
	
		Invoke ("GameFail", 0.24f);

		ref_gameStatus = GameStatus.Complete;

	}

	private void GameComplete ()
	{

		ref_gameStatusPanel [1].SetActive (true);

		GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_rewarded_Video_Admob_Unity ();

	}

	private void GameFail ()
	{

		ref_gameStatusPanel [2].SetActive (true);
		
		GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_rewarded_Video_Admob_Unity ();
	}


	public void ResetTime ()
	{
		Time.timeScale= 1 ;
	}


	public void ButtonClicked (string name)
	{
		StartCoroutine(butttonClick (name));

	}

	
	IEnumerator butttonClick (string btn_name)
	{

		if(Singleton<Game_Controller>.Instance.ref_soundController != null)
		{
		Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();

		}
		// Real time, so the pause panel's buttons work while the game is paused.
		yield return new WaitForSecondsRealtime (0.1f);

		switch (btn_name) {


		// Unlike Escape, this checks only the status, not whether the pause panel is already open.
		case "Pause":

			if (ref_gameStatus.Equals(GameStatus.None)) {
				
				GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_custom_Video();
				Time.timeScale = 0;
				ref_gameStatusPanel [0].SetActive (true);
				
			}
			
			
			break;

		case "Resume":
			Time.timeScale= 1 ;
			ref_gameStatusPanel [0].SetActive (false);
			break;
		
			// Shows the loading screen; no scene is loaded here.
			case "Home":

			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
			Time.timeScale= 1 ;
			ref_LoadingScreen.SetActive(true);
			break;

			case "Restart":
			// Time.timeScale survives scene loads, so it is reset to 1 before reloading the
			// current scene.
			Time.timeScale = 1;
				GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_custom_Video();
			UnityEngine.SceneManagement.SceneManager.LoadScene( Application.loadedLevelName);
			break;

		case "Next":


			// Shows the incentivized ad when ready. Otherwise it shows a Unity Ads ad with the
			// default placement, whose result is only logged. It then increments selected_Level on
			// the Game_Controller singleton and reloads the current scene.
			if (Heyzap.HZIncentivizedAd.IsAvailable()) {
				Heyzap.HZIncentivizedAd.Show ();
				
				
			} else {
				
				UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions ();
				options.resultCallback = result => {
					Debug.Log (result.ToString ());
				};
				UnityEngine.Advertisements.Advertisement.Show (null, options);
				
			}

			Time.timeScale= 1 ;
			ref_LoadingScreen.SetActive(true);
			
			Singleton<Game_Controller>.Instance.selected_Level++;
			UnityEngine.SceneManagement.SceneManager.LoadScene ( Application.loadedLevelName);

			break;
		
		case "Skip":
				ref_skip.SetActive (false);
		break;
		}
	}




	/// <summary>
	/// For 7 bullets left of 30 the label reads 7/30.
	/// </summary>
	public void set_Ammos_Status (int bullet_Left, int total_Ammos)
	{

		ref_ammos_Info.text = bullet_Left + "/" + total_Ammos;
		


	}

	/// <summary>
	/// Damage is a percentage of a full bar. From 1.0, a damage of 35 leaves 0.65 (yellow), and
	/// another 30 leaves 0.35 (red). A fill of exactly 0.4, or from 0.7 up, keeps the previous
	/// color. Unity clamps fillAmount to 0..1, so an overkill hit lands on 0 and fails the level.
	/// </summary>
	public void damage_HealthBAR (float damge)
	{
		if (ref_painObj != null) {
			ref_painObj.SetActive(true);
		}

		ref_HealthBar.fillAmount -=  (damge/100);
		if (ref_damgaeFader != null) {
			ref_damgaeFader.SetActive (true);
		}

		if(ref_HealthBar.fillAmount > 0.4f && ref_HealthBar.fillAmount < 0.7f)
		{
			
			ref_HealthBar.color = Color.yellow;
		}

		if(ref_HealthBar.fillAmount < 0.4f )
		{
			
			ref_HealthBar.color = Color.red;
		}

		if (ref_HealthBar.fillAmount <= 0) { 

			GameFailed ();
		}
	}
	public void reset_HealthBAR ()
	{
		ref_HealthBar.fillAmount = 1;
		ref_HealthBar.color = Color.green;
	}


	void update_Health ()
	{

		// The medkit count defaults to 1 when the key has never been written.
		int available_Medkit = PlayerPrefs.GetInt ("Madikit", 1);
		ref_availble_HealthTEXT.text = available_Medkit.ToString ();

	}

	/// <summary>
	/// Does nothing at zero medkits. Otherwise it refills the bar, spends one kit, refreshes the
	/// label and adds 15 s of oxygen one second later.
	/// </summary>
	public void consume_Health ()
	{
		int available_Medkit= PlayerPrefs.GetInt("Madikit",1);

		if (available_Medkit > 0) {
			reset_HealthBAR ();
			PlayerPrefs.SetInt ("Madikit", available_Medkit-1);

			Invoke ("AddingTimeEffect", 1.0f);
			update_Health ();
		}
	}

	void AddingTimeEffect ()
	{
		oxygen_Value +=  15;
	}

	// Button functions 

	public void firePressed ()
	{
		canFire = true;
		


	}

	public void fireReleased ()
	{
		canFire = false;
	}
	
	/// <summary>
	/// Locks the change-mode button for 2 s after each press, so rapid presses are ignored.
	/// </summary>
	public void weaponChange ()
	{
		ref_crossHair.enabled = true;

		ChangeModeButton.GetComponent<Button> ().interactable = false;
		weaponIndex=weaponIndex+1;
		
		Debug.Log ("kim dev" + weaponIndex);
		Invoke ("VisibleChangeModeButton", 2);
	}

	void VisibleChangeModeButton ()
	{
		
		ChangeModeButton.GetComponent<Button> ().interactable = true;

	}

	public void zoom ()
	{
		if (ref_crossHair.enabled == true) {
			
			ref_crossHair.enabled = false;
		} 
		
		else {
			ref_crossHair.enabled = true;
		}
	}

	/// <summary>
	/// can_Click limits jumps to one per second, while can_Jump itself drops back after 0.1 s.
	/// </summary>
	public void jump ()
	{

		if (!can_Click) {
	


			return;
		}

	

		can_Jump = true;
		can_Click = false;
		Invoke ("jump_back", 0.1f);
		Invoke ("reset_jumpTime", 1.0f);

		
	}
	
	public void jump_back ()
	{
		can_Jump = false;
	}

	void reset_jumpTime ()
	{
		can_Click = true;
	}


	/// <summary>
	/// Only records the time; the repeat check in Update reads it.
	/// </summary>
	public void FireG()
	{
		lastFireTime = Time.time;
	}
	public void restrat ()
	{
		
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Shows or hides every object in ref_basicUI together.
	/// </summary>
	void set_UIStatus (bool UI_Status)
	{
		foreach (GameObject g in ref_basicUI) {

			g.SetActive(UI_Status);
		}
	}

}
