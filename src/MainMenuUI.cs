using UnityEngine;

/// <summary>
/// The main menu; the store reads whether play was pressed.
/// </summary>
public class MainMenuUI : MonoBehaviour {

	[HideInInspector]
	public bool isplaypressed;

	void Awake ()
	{
		Singleton<Game_Controller>.Instance.ref_MainMenuUI = this;
	}
}
