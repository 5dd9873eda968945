/*
 * Plays the assigned audio clip once on start, then loads the Main_MenuS scene by name after 2.5
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Splash_settings1 : MonoBehaviour {

	public AudioClip   ref_audio ;
	public Image   ref_inmg      ;

	public AudioSource ref_source ;
	void Start ()
	{
		play_sound ();
		Invoke ("Next_Scene" , 2.5f);
	}

	void play_sound()
	{
		ref_source.PlayOneShot (ref_audio);
	}

	void Next_Scene()
	{
		Application.LoadLevel ("Main_MenuS");
	}

	void Update ()
	{
	
	}
}
