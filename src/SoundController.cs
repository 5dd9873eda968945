/*
 * Keeps one music and voice player, registered in the shared Game_Controller, alive across scene
 * loads, and any later copy removes itself on waking. Background music plays on one AudioSource,
 * while button clicks, voices and jingles play as one-shots on another, so the effects can overlap
 * without stopping the music.
 */
using UnityEngine;

/// <summary>
/// Music and voices, on the object named "SoundController" and kept across scene loads.
/// </summary>
public class SoundController : MonoBehaviour {

	public AudioSource ref_AudioSourceBG;
	public AudioSource ref_AudioSourceFX;
	public AudioClip ref_gamePlayBG;
	public AudioClip ref_buttonClip;
	public AudioClip[] ref_voiceOvers;
	public AudioClip ref_deathVoice;
	public AudioClip ref_whistle;
	public AudioClip ref_gameComplete;

	void Awake ()
	{
		// A scene that brings its own copy keeps the one already running.
		if (Singleton<Game_Controller>.Instance.ref_soundController != null && Singleton<Game_Controller>.Instance.ref_soundController != this)
		{
			Destroy (gameObject);
			// Returning here keeps the copy being destroyed from taking over the shared reference
			// below.
			return;
		}
		Singleton<Game_Controller>.Instance.ref_soundController = this;
		DontDestroyOnLoad (gameObject);
	}

	public void changeBGClipforGamePlay ()
	{
		ref_AudioSourceBG.clip = ref_gamePlayBG;
		ref_AudioSourceBG.Play ();
	}

	public void playButtonsSound ()
	{
		ref_AudioSourceFX.PlayOneShot (ref_buttonClip);
	}

	public void _BtnSound ()
	{
		playButtonsSound ();
	}

	public void playVoiceOvers ()
	{
		// The integer Range leaves out its upper bound, so three clips give index 0, 1 or 2.
		ref_AudioSourceFX.PlayOneShot (ref_voiceOvers [Random.Range (0, ref_voiceOvers.Length)]);
	}

	public void playDeathVoice ()
	{
		ref_AudioSourceFX.PlayOneShot (ref_deathVoice);
	}

	public void play_whistle_fishes ()
	{
		ref_AudioSourceFX.PlayOneShot (ref_whistle);
	}

	public void playGameComplete ()
	{
		ref_AudioSourceFX.PlayOneShot (ref_gameComplete);
	}
}
