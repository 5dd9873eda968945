/*
 * Spins this object about its y-axis each frame and, on levels 1 and below, shows a skip button
 * and after 17 seconds swaps the intro for gameplay. Calling objects_active directly does the same
 * swap and stops the pending timer first.
 */
using UnityEngine;
using System.Collections;

public class Start_Animation_for_heli : MonoBehaviour {


	public Animation anim_heli ;
	public GameObject  filing_enviroment  ;
	public GameObject  Hide_heli   ;
	public GameObject Game_play_button  ;

	private float speed_fans_heli   ;
	private int time             ;
	private  bool  check_test       ;

	private  bool   skip_button_bool   ;
	void Awake()
	{
		// Registered in Awake so the controller holds this reference before any Start runs.
		Singleton<Game_Controller>.Instance.ref_start_animation_for_heli = this;
	}
	void Start () 
	{
		check_test        = false ;
		skip_button_bool   = true  ;

		anim_heli       = GetComponent<Animation> ();
		speed_fans_heli = 500f   ;
	
		if (Singleton <Game_Controller>.Instance.selected_Level <= 1)
		{
			Singleton <Game_Controller>.Instance.ref_gameController.heli_skip_button.SetActive  (true);
			StartCoroutine ("activiet_objects" , 17f ) ;
		}
	}
	
	void Update () 
	{
		// Rotates at 1500 degrees per second, three times speed_fans_heli scaled by frame time.
		transform.Rotate (new Vector3 ( 0f , 3 * speed_fans_heli * Time.deltaTime ,0f ));
	}


	public  void  objects_active()
	{
		// Stopping by name matches the string-started timer, so a skip cancels the later automatic
		// call.
		StopCoroutine ("activiet_objects");
		Singleton<Game_Controller>.Instance.ref_gameController.player_Camera.SetActive  (true);
		Singleton<Game_Controller>.Instance.ref_gameController.ref_intro.SetActive  (true);
		Singleton<Game_Controller>.Instance.ref_gameController.ref_canvas.SetActive  (true);
		filing_enviroment.SetActive (false);
		skip_button_bool = false  ;
		Game_play_button.SetActive (true);
		Hide_heli.SetActive (false);
	}


	IEnumerator activiet_objects( float  time )
	{
		Debug.Log("corutine is started now" );
		yield return new WaitForSeconds (time);
		objects_active  ();
		Debug.Log ("stop corutine ");
	}
}
