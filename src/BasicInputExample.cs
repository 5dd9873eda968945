using UnityEngine;

/// <summary>
/// The player's gun: each shot plays its sound and shows the muzzle flash for a moment.
/// </summary>
public class BasicInputExample : MonoBehaviour {

	public AudioClip fire_Sound;
	public GameObject muzzle_Flash;

	public void Gun_Fire ()
	{
		GetComponent<AudioSource> ().PlayOneShot (fire_Sound);
		muzzle_Flash.SetActive (true);
		Invoke ("hide_Muzzle", 0.1f);
	}

	void hide_Muzzle ()
	{
		muzzle_Flash.SetActive (false);
	}
}
