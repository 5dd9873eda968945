/*
 * Runs one level of the game. Awake picks the level's data from the shared Game_Controller
 * singleton. Start sets the cameras, counters, UI text and health icons. start_Game, called
 * directly or 12 seconds after Start_Video, shows the controls, places the player and starts
 * coroutines that spawn one enemy per spawn point. Each kill reported through UpdateGame is
 * counted, and the level is handed to the gameplay canvas as completed when the count reaches
 * target_count. updatePlayerHealthBar hands it over as failed. The pause, resume, restart and menu
 * methods change Time.timeScale and load scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

using ArabicSupport;
using UnityEngine.Advertisements;
using SmartLocalization;

public class GameController : MonoBehaviour
{
	public GameObject ref_canvas;
	public GameObject ref_intro;
	public GameObject ref_videoObjs;
	public AudioClip ref_hit_sound;
	public GameObject mov_player;
	public int enemyDeathCounter;
	public int waveIndexCounter;
	/// <summary>
	/// Static, so it keeps its value across scene loads. spawnEnemiesMeta uses it to cap how many
	/// enemies it actually instantiates.
	/// </summary>
	public static int enemiesShouldDie;
	public GameObject pauseButton;
	public GameObject pausePanel;
	public UILabel scoreLabel;
	public Text ref_textPts;
	GameObject[] enemiesPackToLoad;
	public Animation ref_PlayerAnim;
    public GameObject[] ref_objs;
	int enemiesGenerated , generatedInThisWave;
	public static bool isFromGamePlay;
	int getRandomeNumber;


    //REFERENCE OF SCORE PREFAB TO INSTANTIATE ON SCREEN
	public static bool addScore;
	int score;
	public GameObject scorePrefab;
	public Text ref_gameText;
	public GameObject player;
	public int enemy_counter;
	public GameObject[] playerPosition;
	public GameObject[] enemyPackToInstantiate01;
	public GameObject[] enemyPackToInstantiate02;
	GameObject[] spawnThisEnemyPack;
	public GameObject[] weapons;
    //REFERENCE OF MY HEALTH POINTS OBJECT
	public float playerHealthBarWidth = 100.00f;
    public GameObject h1, h2, h3;

    //REFERENCE OF MY PLAYER
	public static int heathMultiplier = 20;
	public GameObject ref_playerController;
	public Image ref_HealthSlider;
	public GameObject ref_damgeEffects;
	public GameObject ref_Joystic;
	public AudioClip zombie_Death_Sound;
	public AudioClip Dog_Death_Sound;

	LevelMeta ref_currentLevelMeta;
	public MissionMetas[] ref_modes;

	//GAME SCENERIOS REFERNCE
	public Material ref_skybox;
	public Material ref_skybox1;
	public GameObject ref_rain;
	public GameObject ref_windSound;
	public GameObject ref_storm;
	public GameObject ref_light;
	public GameObject[] ref_walls;
	public GameObject[] ref_walls1;
	public GameObject[] ref_doors;
	public Texture ref_texture;
	public GameObject terrain_mesh;
	public Material ref_groundMaterial;
	public GameObject ref_trees;
	public Material ref_sky_city;
	public Material ref_sky_city2;
	float timer_value_level ;

	public Text Timer_text; 

	public  GameObject Heli_Camra ; 
	public  GameObject player_Camera ; 
	public  GameObject  heli_skip_button;
	public GameObject barell_effect;

	private static System.Action<ShowResult> sx;


    public void disableJoystick()
    {
		ref_Joystic.SetActive(false);
    }
    public void enableJoysStick()
    {
		ref_Joystic.SetActive(true);
    }


	[HideInInspector]
	public Transform hostage_dest;
	public GameObject[] enemiesList;
	[System.Serializable]
	public class EnemyMeta 
	{
		public Transform ref_startingPOS;
	}
	public EnemyMeta[] ref_totalEnemiesMetas;

	[HideInInspector]
	public int enemy_metaIndex;
	private Transform player_StartingPOS;

	public int created_Obj;
	public int target_count;

	public bool is_GameEventComplete =false;

    /// <summary>
    /// enemy_metaIndex stays inside the array only through the wraparound in spawnEnemiesMeta.
    /// </summary>
    public EnemyMeta ref_getEnemyMeta()
	{
		return ref_totalEnemiesMetas[enemy_metaIndex];
	}

	public void Zombie_Dog_Killed()
	{
	}	
	/// <summary>
	/// Moves the player controller one unit above the marker and activates it. A marker at (4, 0,
	/// 2) puts the player at (4, 1, 2).
	/// </summary>
	private void generate_player(Transform pos)
	{
		Vector3 ref_playerPOS = pos.position;
		ref_playerController.transform.position = new Vector3(ref_playerPOS.x , ref_playerPOS.y + 1f , ref_playerPOS.z);
		ref_playerController.SetActive(true);
	}

	int ValueType;
	private void Awake()
 	{
		Singleton<Game_Controller>.Instance.ref_gameController = this;
		// The singleton stores mission and level as 1-based numbers. Mission 2, level 3 reads
		// ref_modes[1].ref_levelMetas[2]. Start and start_Game both read ref_currentLevelMeta, so
		// this lookup has to run here first.
		ref_currentLevelMeta = ref_modes[Singleton<Game_Controller>.Instance.selected_Mission -1 ].ref_levelMetas[Singleton<Game_Controller>.Instance.selected_Level -1];
		player_StartingPOS = ref_currentLevelMeta.ref_PlayerPOS;
		enemy_counter = 0;
		if (Singleton<Game_Controller>.Instance.ref_Store_Inventory != null) 
		{
			// heathMultiplier is static and survives scene reloads, so each Awake starts again from
			// 20. With Get_Madikit() returning 2 it gives 20 + 10 = 30.
			heathMultiplier = 20 + Singleton<Game_Controller>.Instance.ref_Store_Inventory.Get_Madikit() * 5;
		}
 	}

	/// <summary>
	/// Called repeatedly by the InvokeRepeating in set_basic_Stuff. It stays silent once the level
	/// has ended, or while the game is paused at a time scale of 0.
	/// </summary>
	void play_randomVoice_Overs()
	{
		if (is_GameEventComplete == true )
			return;
		if (Time.timeScale == 0)
			return;
		if(Singleton <Game_Controller>.Instance.ref_soundController != null)
		Singleton <Game_Controller>.Instance.ref_soundController.playVoiceOvers ();
	}
	// Use this for initialization
	void Start()
	{
        

		// Level 1 or lower plays the helicopter intro with its own camera. Later levels hide the
		// helicopter scenery and show the intro panel instead.
		if (Singleton<Game_Controller>.Instance.selected_Level <= 1) {
			RenderSettings.skybox = ref_sky_city;
			Heli_Camra.SetActive (true);
			player_Camera.SetActive (false);
			Debug.Log ("Animation is running now ");
		} else {
			Singleton<Game_Controller>.Instance.ref_start_animation_for_heli.filing_enviroment.SetActive(false);
			ref_intro.SetActive (true);
			Singleton<Game_Controller>.Instance.ref_start_animation_for_heli.Hide_heli.SetActive (false);
		}


		is_GameEventComplete = false;
		Singleton<Game_Controller>.Instance.ref_gameController = this;

		PlayerPrefs.SetInt("missionComplete", 0);

		enemyDeathCounter = 0;
		waveIndexCounter = 0;
		enemiesGenerated = 0;
		generatedInThisWave = 0;
		addScore = false;
		// Each spawn coroutine creates one enemy per point, so the kill target equals the total
		// number of points. With 6 regular and 2 bazooka points the target is 8.
		target_count = ref_currentLevelMeta.ref_desire_Level.ref_StartingPOS.Length + ref_currentLevelMeta.ref_desire_Level.ref_Bazooka_StartingPOS.Length;
		ref_gameText.text = " : 0 / " + target_count.ToString();
		ref_textPts.text = " : " + score.ToString();
		if (GameObject.Find("SoundController") != null)
			GameObject.Find("SoundController").GetComponent<SoundController>().changeBGClipforGamePlay();
		isFromGamePlay = true;

		hostage_dest = player.transform;

		// destroyPositionsAfterAllocation has an empty body, so this delayed call has no effect.
		Invoke("destroyPositionsAfterAllocation", 5f);
        // PlayerPrefs returns 0 for a missing "health" key. Any value other than 1, 2 or 3 leaves
        // the three icons as the scene set them.
        if (PlayerPrefs.GetInt("health") == 1)
        {
            h1.SetActive(true);
            h2.SetActive(false);
            h3.SetActive(false);
        }
        if (PlayerPrefs.GetInt("health") == 2)
        {
            h2.SetActive(true);
            h1.SetActive(false);
            h3.SetActive(false);
        }
        if (PlayerPrefs.GetInt("health") == 3)
        {
            h3.SetActive(true);
            h1.SetActive(false);
            h2.SetActive(false);
        }
    }
    public void set_basic_Stuff()
    {
        foreach (GameObject ref_obj in ref_objs)
        {
            ref_obj.SetActive(true);
        }
        enableJoysStick();
        // Random.Range with int arguments excludes the maximum. The first voice-over therefore
        // comes after 5 to 8 seconds and then repeats every 8 to 11 seconds. Both values are
        // picked once per call.
        InvokeRepeating("play_randomVoice_Overs", UnityEngine.Random.Range(5, 9), UnityEngine.Random.Range(8, 12));
    }
    /// <summary>
    /// The canvas and controls are enabled before the player is placed and before the enemies start
    /// spawning.
    /// </summary>
    public void start_Game()
	{
		ref_videoObjs.SetActive(false);
		ref_intro.SetActive(false);
		ref_canvas.SetActive(true);
        heli_skip_button.SetActive(false);
        set_basic_Stuff();
        generate_player(player_StartingPOS);
        StartCoroutine("generate_Enemies", ref_currentLevelMeta.ref_desire_Level.ref_StartingPOS.Length);
		StartCoroutine("generate_Bazooka_Enemies", ref_currentLevelMeta.ref_desire_Level.ref_Bazooka_StartingPOS.Length);
    }

    IEnumerator generate_Enemies(int length)
	{
		
		for(int i = 0 ; i < length ; i++)
		{
			// Each pass yields once, so the enemies are created one after another over successive
			// frames rather than all in a single frame.
			yield return new WaitForSeconds(0f);

			// Get Target to Spawn on Level New
			Transform ref_startingPt = ref_currentLevelMeta.ref_desire_Level.ref_StartingPOS[i];
		
			// enemiesList[0] is the prefab used for regular spawn points, and enemiesList[1] is
			// used for bazooka points.
			Instantiate(enemiesList[0], ref_startingPt.position , Quaternion.identity);
		}
	}
    IEnumerator generate_Bazooka_Enemies(int length)
    {
        for (int i = 0; i < length; i++)
        {
            yield return new WaitForSeconds(0f);

            Transform ref_bazookaPT = ref_currentLevelMeta.ref_desire_Level.ref_Bazooka_StartingPOS[i];
			Instantiate(enemiesList[1], ref_bazookaPT.position, Quaternion.identity);
        }
    }

    public void Start_Video()
	{
		ref_canvas.SetActive (false);
		ref_intro.SetActive (false);
		ref_videoObjs.SetActive (true);
		// Invoke runs on scaled time, so pausing during the video also delays start_Game.
		Invoke ("start_Game", 12f);
	}

	/// <summary>
	/// Called once per kill. Completion fires only when the counter equals target_count exactly, so
	/// calls after that point do not trigger it again.
	/// </summary>
	public void UpdateGame()
	{
		enemy_counter = enemy_counter + 1;
		ref_gameText.text = " : " + enemy_counter.ToString() + " / "  + target_count.ToString();
		addScoreMethod();

		if(enemy_counter == target_count)
		{
            mov_player.SetActive(false);
            Singleton<Game_Controller>.Instance.ref_GamePlayCanvas.GameCompleted();
            
            
        }
	}


	/// <summary>
	/// addScore is a static flag set elsewhere, and each call consumes it. For example, a score of
	/// 40 becomes 60 and one score popup is spawned, and the flag is cleared so the next call adds
	/// nothing.
	/// </summary>
	public void addScoreMethod()
	{
		if (addScore == true) 
		{
		
			Instantiate(scorePrefab);
			score = score + 20;
			ref_textPts.text = " : " + score.ToString();
			addScore = false;
		}
	}
	void destroyPositionsAfterAllocation()
	{
		
	}

	void showDialog()
	{
		
	}

	/// <summary>
	/// Keeps its own kill counter with localized text, separate from enemy_counter.
	/// waveIndexCounter wraps to 0 when it reaches the array length minus one. With 4 metas it runs
	/// 1, 2, then 0.
	/// </summary>
	public void UpdateGameStatus()
	{
		enemyDeathCounter++;
        ref_gameText.text = LanguageManager.Instance.GetTextValue("key_enemisCount")+":" + enemyDeathCounter + "/" + target_count.ToString();
        waveIndexCounter = waveIndexCounter + 1;
		if (waveIndexCounter == ref_totalEnemiesMetas.Length - 1)
		{
			waveIndexCounter = 0;
		}
		updateEnemiesCount();
		addScoreMethod();
	}

	void Update()
	{

    }

	IEnumerator waitforPlayertoDie()
	{
		yield return new WaitForSeconds(2f);
		// WaitForSeconds uses scaled time, so this load waits for as long as the game stays
		// paused.
		Application.LoadLevel("Main_MenuS");
	}

	public void updateEnemiesCount()
	{
	}

	public void refil_Health()
	{
		if (ref_HealthSlider.fillAmount < 1.0f) {
			ref_HealthSlider.fillAmount = 1.0f;
		}
	}

	/// <summary>
	/// Base damage is 1 plus the selected level, capped at 4 percent. Level 2 gives 3, which
	/// removes 0.03 from the fill. A name containing "barell" deals 50 and one containing "bazooka"
	/// deals 35. Because the bazooka check comes second, a name containing both deals 35.
	/// </summary>
	public void updatePlayerHealthBar(string obj)
	{
		if (is_GameEventComplete == true)
			return;
		ref_damgeEffects.SetActive (true);

		float ref_damge = 0;
		ref_damge = (1 + Singleton<Game_Controller>.Instance.selected_Level);  
		if (ref_damge >= 4)
			ref_damge = 4;
		if (obj.Contains ("barell")) {
			ref_damge = 50;
		}
		if (obj.Contains ("bazooka")) {
			ref_damge = 35;
		}
		ref_damge  = ref_damge /100;
		ref_HealthSlider.fillAmount -= ref_damge;

		// Setting is_GameEventComplete makes later hits and voice-overs return early, so
		// GameFailed is reached only once.
		if (ref_HealthSlider.fillAmount <= 0.1f)
		{
			is_GameEventComplete = true;

			ref_PlayerAnim.Play("Dead_2");
            mov_player.SetActive(false);
            Singleton<Game_Controller>.Instance.ref_GamePlayCanvas.GameFailed();

		}
	}


	/// <summary>
	/// Makes totalenemies attempts, 0.1 seconds apart, and only while created_Obj is below
	/// target_count. The index advances before use, so starting from 0 the first spawn uses meta 1.
	/// created_Obj grows even when the enemiesShouldDie cap skips the Instantiate call.
	/// Random.Range(0, 10) at 7 or above (7, 8 or 9) sets ValueType to 1, which is a 30% chance.
	/// </summary>
	IEnumerator spawnEnemiesMeta(int totalenemies)
	{
		int genCounter = 0;
		while (genCounter < totalenemies)
		{
			yield return new WaitForSeconds(0.1f);
			if (created_Obj < target_count)
			{
				int rand_Enemies = UnityEngine.Random.Range(0, 10);
				if (rand_Enemies >= 7)
					ValueType = 1;
				else
					ValueType = 0;
				created_Obj++;
				enemy_metaIndex = enemy_metaIndex + 1;
				if (enemy_metaIndex >= ref_totalEnemiesMetas.Length)
				{
					enemy_metaIndex = 0;
				}
				generatedInThisWave = generatedInThisWave + 1;
				if (genCounter + 1 <= enemiesShouldDie - enemiesGenerated)
				{
					Instantiate(enemiesList[UnityEngine.Random.Range(0 , enemiesList.Length)], ref_totalEnemiesMetas[enemy_metaIndex].ref_startingPOS.position, ref_totalEnemiesMetas[enemy_metaIndex].ref_startingPOS.rotation);
				}
				if (genCounter + 1 == totalenemies)
				{
					// Only the last attempt folds this wave's count into enemiesGenerated. That
					// running total shrinks the allowance left under enemiesShouldDie for the next
					// call.
					enemiesGenerated = enemiesGenerated + generatedInThisWave;
					generatedInThisWave = 0;
				}

			}
			genCounter++;
		}
	}


	/// <summary>
	/// GameObject.Find runs before the null check on the component, so a scene without an "Admob"
	/// object fails here.
	/// </summary>
	public void ShowRewardedVideo()
	{
        if (GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>() != null)
        {
            GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_rewarded_Video_Admob_Unity();
        }
    }

	public void pauseMethod()
	{
		Time.timeScale = 0;
	}

	public void resumeMethod()
	{
		Time.timeScale = 1;
	}
	public void resumeMethodSHAN()
	{
		Time.timeScale = 1;

	}

	public void restartMethod()
	{
		// The null placement shows the default Unity Ads placement. The callback only logs the
		// result, so the restart below continues without waiting for the ad to finish.
		ShowOptions options = new ShowOptions { resultCallback = result =>
			{
				Debug.Log (result.ToString ());
			}
		};
		Advertisement.Show (null, options);	
		GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		// timeScale is global and survives scene loads. Resetting it keeps a paused game from
		// carrying a time scale of 0 into the next scene.
		Time.timeScale = 1;
		// The current scene name is saved under "LevelToLoadNow" before switching to the "Loading"
		// scene.
		PlayerPrefs.SetString("LevelToLoadNow", Application.loadedLevelName);
		Application.LoadLevel("Loading");

	}

	public void mainMenuMethod()
	{
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		Time.timeScale = 1;
		// The button sound is requested first, and then the SoundController object is destroyed
		// before the "Menu" scene loads.
		Destroy(GameObject.Find("SoundController"));
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Same placement as generate_player, but it takes an index into playerPosition instead of a
	/// Transform.
	/// </summary>
	private void generateWeapons(int instantiateAtThisLocation)
	{
		Vector3 ref_playerPOS = playerPosition[instantiateAtThisLocation].transform.position;
		ref_playerController.transform.position = new Vector3(ref_playerPOS.x , ref_playerPOS.y + 1f  , ref_playerPOS.z);
		ref_playerController.SetActive(true);

	}

    /// <summary>
    /// Creates the "HighScore" key with 0 when it does not exist yet and leaves an existing value
    /// untouched.
    /// </summary>
    private void OnDestroy()
	{
		if (!PlayerPrefs.HasKey("HighScore"))
		{
			PlayerPrefs.SetInt("HighScore", 0);
		}
	}

   

}
