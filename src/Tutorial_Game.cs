/*
 * Plays a timed intro: the localized story is typed out letter by letter, then after 12 seconds
 * the first tutorial panel fades out and the second fades in. About 8 seconds later that panel is
 * hidden and the game controller's set_basic_Stuff runs. The steps chain through Invoke by method
 * name, and each one checks tutorialSkipped, so skipTutorials can stop the chain at any point and
 * do the final setup itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class Tutorial_Game : MonoBehaviour {

	public ScreenFader ref_screen;
	public GameObject rf_skip_btn;

	public Text rf_skip_Text;
	public GameObject[] ref_tutorials;
	public AudioClip ref_clip;
	public AudioSource ref_audioS;
	/// <summary>
	/// Once true, all pending Invoke steps do nothing.
	/// </summary>
	bool tutorialSkipped=false;
	public Text txt;
	[HideInInspector]
	public string story;
	IEnumerator PlayText()
	{
		// Each letter takes 0.08 seconds, so a 50-letter story takes 4 seconds; after a skip the
		// loop keeps waiting but adds no letters.
		foreach (char letter in story.ToCharArray())
		{
			if(!tutorialSkipped)
				txt.text += letter;
			yield return new WaitForSeconds (0.08f);
		}
	}
	void OnEnable()
	{
		 
	}
	void show_tutorial2()
	{	if(!tutorialSkipped)
		{
			ref_screen.doFadeShan ();
			// The name strings must match exactly, so "show_tutorial2" and "showTutorial2" are two
			// different methods.
			Invoke("showTutorial2", 3f);
		}
	}
	void showTutorial2()
	{

		if(!tutorialSkipped)
		{
			ref_tutorials [0].SetActive (false);
			ref_screen.fadeIn = true;
			ref_screen.doFadeShan ();
			ref_tutorials [1].SetActive (true);
			Invoke ("startGame", 5f);

		}
	}

	void startGame()
	{
		txt.text = string.Empty;
		if(!tutorialSkipped)
		{
			Invoke ("dsiableTotiral2", 3f);

			ref_screen.fadeIn = false;
			ref_screen.doFadeShan ();

		}
	}

	void dsiableTotiral2()
	{
		if(!tutorialSkipped)
		{
			rf_skip_btn.SetActive (false);
			Singleton<Game_Controller>.Instance.ref_gameController.set_basic_Stuff();
			ref_tutorials[1].SetActive( false);
		}
	}
	/// <summary>
	/// Does the same final setup as dsiableTotiral2 at once and hides both panels.
	/// </summary>
	public void skipTutorials()
	{
		txt.text = string.Empty;
		ref_screen.fadeIn = true;
		tutorialSkipped = true;
		if(Singleton<Game_Controller>.Instance.ref_soundController != null)
			Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
		ref_screen.doFadeShan ();
		Singleton<Game_Controller>.Instance.ref_gameController.set_basic_Stuff();
		ref_tutorials[0].SetActive(false);
		ref_tutorials[1].SetActive( false);
		rf_skip_btn.SetActive (false);
	}
	// Use this for initialization
	void Start () {
		story = SmartLocalization.LanguageManager.Instance.GetTextValue ("key_tutorialText").ToString ();
		rf_skip_Text.text = SmartLocalization.LanguageManager.Instance.GetTextValue ("key_skip").ToString ();

		StartCoroutine ("PlayText");
		Invoke ("show_tutorial2", 12f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
