/*
 * Fills a healing bar each frame while its parent panel is shown, labels it with the percentage,
 * and hides and empties it once full.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_helpingHand1: MonoBehaviour {

	public float loading_value;
	public Image helpingHand;
	public Image helping_Loader;
	public Text ref_healing;
	bool isFinished;

	// Use this for initialization
	void Start () {
		Singleton<Game_Controller>.Instance.ref_UIHelpingHand1 = this;
	}

	// Update is called once per frame
	void Update () {

		if(helping_Loader.transform.parent.gameObject.activeInHierarchy){
			// Grows per frame, not per second: a loading_value of 0.01 fills the bar in 100
			// frames.
			helping_Loader.fillAmount += loading_value;

			// Image clamps fillAmount to 0..1, so this is 0 to 100.
			float value = Mathf.Round(helping_Loader.fillAmount * 100);

			ref_healing.text = "Healing "+value.ToString()+" %";
		}

		if(!isFinished && helping_Loader.fillAmount >= 1f){
			reset_helpingLoader();
		}
	}

	public void show_helpingLoader(){
		helping_Loader.transform.parent.gameObject.SetActive(true);
	}

	public void reset_helpingLoader(){
		isFinished = false;
		// Hiding the parent halts filling until show_helpingLoader runs again.
		helping_Loader.transform.parent.gameObject.SetActive(false);
		helping_Loader.fillAmount = 0.0f;
	}
}
