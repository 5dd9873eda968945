/*
 * Shows only the level meta that matches the game controller's selected level, and runs wave-based
 * enemy spawning for the selected mission and level. Scene_Controller registers itself with the
 * Game_Controller singleton in Awake and reads the level's wave sizes in Start. start_Game spawns
 * the first wave. Each enemie_Died call counts a kill, spawns the next wave once the current one
 * is cleared, and shows the completion screen when no enemies remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MissionMetas : MonoBehaviour
    {
	public LevelMeta[] ref_levelMetas;

	public MissionMetas ()
	{

	}

	void Awake ()
	{
		// selected_Level is 1-based, so only index selected_Level - 1 stays active; for example,
		// level 2 keeps index 1 and hides the rest.
		for (int i = 0; i < ref_levelMetas.Length; i++) {
			if (i == Singleton<Game_Controller>.Instance.selected_Level - 1) {
				ref_levelMetas [i].gameObject.SetActive (true);
			} else {
				ref_levelMetas [i].gameObject.SetActive (false);
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

public class Scene_Controller : MonoBehaviour {


	public GameObject[] ref_enemies_List;

	public MissionMetas[] ref_modes;

	public bool isMock;

	public int currentLevel;
	private LevelMeta ref_currentLevelMeta;
	private int wave_Length;
	private int selected_enemyIndex;

	int enemeis_Counter;
	int[] total_waves;
	int total_enemies;
	/// <summary>
	/// Waves are counted from 1, so wave n's size is total_waves[n - 1].
	/// </summary>
	int waves_Counter = 1;

	[HideInInspector]
	public int ref_totalEnemies;

	[HideInInspector]
	public bool is_GameComplete;

	int enemy_Seq_Index;

	void Awake ()
	{
		Singleton<Game_Controller>.Instance.ref_sceneController = this;
	}

	// Use this for initialization
	void Start ()
	{
		setLevel ();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void start_Game ()
	{
		// Relies on setLevel having set wave_Length to the first wave's size.
		StartCoroutine ("generate_Enemies",wave_Length);

	}

	void setLevel ()
	{
		if (isMock) {
			ref_currentLevelMeta = ref_modes [1].ref_levelMetas [currentLevel];
			ref_currentLevelMeta.transform.gameObject.SetActive (true);

		} else {
			// Mission and level are both 1-based in the game controller, hence the - 1 on each
			// index.
			ref_currentLevelMeta = ref_modes [Singleton<Game_Controller>.Instance.selected_Mission - 1].ref_levelMetas [Singleton<Game_Controller>.Instance.selected_Level - 1];
			selected_enemyIndex = ref_currentLevelMeta.ref_selected_enemyIndex;
			total_waves = ref_currentLevelMeta.total_waves;
			wave_Length = total_waves [waves_Counter - 1];

			// With waves {3, 5}, total_enemies becomes 8 and wave_Length starts at 3.
			foreach (int i in total_waves) {
				total_enemies += i;

			}
			Debug.Log ("Total Enemies are " + total_enemies);
			Debug.Log ("Default Enemies are " + wave_Length);
		}
	}



	IEnumerator generate_Enemies (int length)
	{

		for (int i = 0; i < length; i++) {

			// The one-second wait comes before each spawn, so a wave of n enemies takes n seconds.
			yield return new WaitForSeconds (1f);

			// Enemy i uses starting position i, so the level needs as many positions as its
			// largest wave.
			Transform ref_startingPt = ref_currentLevelMeta.ref_desire_Level.ref_StartingPOS [i];

			Instantiate (ref_enemies_List [selected_enemyIndex], ref_startingPt.position, Quaternion.identity);
			Debug.Log ("Enmey Meta Index is" + enemy_Seq_Index);
	
			enemy_Seq_Index++;
			enemy_Seq_Index = 0;
		}

	}

	public void enemie_Died ()
	{
		enemeis_Counter++;
		total_enemies--;
		if (enemeis_Counter == wave_Length)
			Debug.Log ("condition 1 is true");
		if (total_enemies > wave_Length)
			Debug.Log ("condition 2 is true");
		if (waves_Counter < total_waves.Length)
			Debug.Log ("condition 3 is true");
		Debug.Log ("total_enemies Enemies are " + total_enemies);
		Debug.Log ("default Enemies are " + wave_Length);
		if (total_enemies <= 0) {
			is_GameComplete = true;
			// Game_Complete is called by name three seconds later.
			Invoke ("Game_Complete", 3f);
		}
		// With waves {3, 5}, the third death resets the counter, moves to wave 2 and spawns 5
		// enemies.
		if (enemeis_Counter == wave_Length && waves_Counter < total_waves.Length) {
			enemeis_Counter = 0;
			waves_Counter++;
			wave_Length = total_waves [waves_Counter - 1];
			Debug.Log ("JANAB generate Wave NO" + waves_Counter);
			Debug.Log ("Enemeis to generate" + wave_Length);
			StartCoroutine ("generate_Enemies", wave_Length);

			
		}
	}

	void Game_Complete ()
	{
		Singleton<Game_Controller>.Instance.ref_GamePlayCanvas.GameCompleted ();
	}

}
