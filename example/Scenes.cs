/*
 * Builds each of the game's scenes in code and registers one builder per scene name with Engine,
 * so a load by name, from Program or from the game's own scripts, runs that builder. Every builder
 * makes its objects through Obj, which keeps parentless objects off and records them in roots
 * together with the state they should end in. The builder then sets the components' fields, and a
 * closing Activate switches the roots on in creation order and empties the list, so those fields
 * are already in place when the scene wakes. Shared, Inventory, Enemy, LevelMeta and Missions are
 * pieces that Menu and Level reuse. Level's two flags choose between the plain level, the tutorial
 * and the wave mode.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the scene files would hold them and registered with the
/// engine stand-in, so that the scripts' own loads work. Art is left blank: clips, sprites and
/// materials are empty placeholders. Each scene's roots are built inactive, their fields set, and
/// then activated, as Unity wakes a loaded scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// This is how far an enemy's body collider and ray point sit above its root. Program.Aim adds
	/// it to an enemy's position so the camera turns to the body and not to the feet.
	/// </summary>
	public const float BodyHeight = 0.5f;
	/// <summary>
	/// The weapons in store order. Index i is the weapon id, and its price is 500 × (i + 1), so
	/// Sniper costs 2000. The same names are saved as owned when a weapon is bought.
	/// </summary>
	static readonly string[] Weapons = { "Pistol", "Rifle", "Shotgun", "Sniper" };
	/// <summary>
	/// The medkits in store order. Each costs 50 × (i + 1), so Big_Medkit costs 150.
	/// </summary>
	static readonly string[] Medkits = { "Small_Medkit", "Medkit", "Big_Medkit" };

	public static void Register()
	{
		// Starts from an empty table, so a repeated call, such as the one each test's setup makes,
		// registers each name only once.
		Engine.Scenes.Clear();
		Engine.Register("Splash", Splash);
		// The menu is registered under two names, so a load of either name builds it.
		Engine.Register("Main_MenuS", Menu);
		Engine.Register("Menu", Menu);
		Engine.Register("Loading", () => { Obj("Loading", null).AddComponent<Loading>(); Activate(); });
		Engine.Register("Level", () => Level(false, false));
		Engine.Register("Tutorial", () => Level(true, false));
		Engine.Register("Waves", () => Level(false, true));
	}

	/// <summary>
	/// These are the roots of the scene being built, each paired with the state it should end in.
	/// The list is static and shared by all builders, so each builder must end with one Activate,
	/// or the next scene's Activate would also switch on these roots.
	/// </summary>
	static readonly List<(GameObject obj, bool active)> roots = new List<(GameObject, bool)>();

	/// <summary>An object; one without a parent is a scene root, kept inactive until Activate.</summary>
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var g = new GameObject(name);
		// A child takes its requested state at once. A root always starts off and is only
		// recorded, so Activate can switch it later.
		g.SetActive(active && parent != null);
		if (parent != null) g.transform.parent = parent.transform;
		else roots.Add((g, active));
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>Wakes the scene's roots in the order they were made, as a scene load does.</summary>
	static void Activate()
	{
		// Loops over a copy, so the enumeration does not throw if waking a root leads to more
		// roots being added to the list.
		foreach (var root in roots.ToList()) root.obj.SetActive(root.active);
		roots.Clear();
	}

	static Text Txt(string name, GameObject parent, bool active = true) => Obj(name, parent, active: active).AddComponent<Text>();
	static Image Img(string name, GameObject parent) => Obj(name, parent).AddComponent<Image>();
	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// Writes a private instance field by reflection, for fields a script does not expose. If the
	/// field name is misspelled, GetField returns null and this line throws a
	/// NullReferenceException.
	/// </summary>
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>The objects that scripts look up by name: the sound controller and the ad script.</summary>
	static void Shared()
	{
		// Menu and every level build these two objects again, since each load builds a fresh
		// scene.
		var sound = Obj("SoundController", null);
		var s = sound.AddComponent<SoundController>();
		s.ref_AudioSourceBG = sound.AddComponent<AudioSource>();
		s.ref_AudioSourceFX = sound.AddComponent<AudioSource>();
		// The background source starts with the menu music, while the gameplay music is kept apart
		// in ref_gamePlayBG.
		s.ref_AudioSourceBG.clip = Clip("menu_music");
		s.ref_gamePlayBG = Clip("gameplay_music");
		s.ref_buttonClip = Clip("button");
		s.ref_voiceOvers = new[] { Clip("voice_1"), Clip("voice_2"), Clip("voice_3") };
		s.ref_deathVoice = Clip("death_voice");
		s.ref_whistle = Clip("whistle");
		s.ref_gameComplete = Clip("game_complete");
		Obj("Admob", null).AddComponent<GoogleMobileAdsDemoScript>();
	}

	public static void Splash()
	{
		var root = Obj("Splash", null);
		var splash = root.AddComponent<Splash_settings1>();
		splash.ref_source = root.AddComponent<AudioSource>();
		splash.ref_audio = Clip("splash");
		// The logo is a second root and not a child of Splash, so it is activated after Splash.
		splash.ref_inmg = Img("Logo", null);
		Activate();
	}

	static Store_Inventroy Inventory()
	{
		var inventory = Obj("StoreSettings", null).AddComponent<Store_Inventroy>();
		// The order matters: Store_ScreenUI reads type 0 as the medkits and type 1 as the weapons.
		// The prices come to 50, 100 and 150 for the medkits and 500, 1000, 1500 and 2000 for the
		// weapons.
		inventory.ref_Inventory_Types = new[] { Items(Medkits, 50), Items(Weapons, 500) };
		return inventory;
	}

	/// <summary>
	/// The i-th name costs price × (i + 1).
	/// </summary>
	static Store_Inventroy.Inventory_Type Items(string[] names, int price) => new Store_Inventroy.Inventory_Type
	{
		ref_Inventory_Sub_Types = names.Select((n, i) => new Store_Inventroy.Inventory_Sub_Type { inventory_Sub_name = n, price = price * (i + 1) }).ToArray()
	};

	public static void Menu()
	{
		Shared();
		Obj("MainMenu", null).AddComponent<MainMenuUI>();
		var inventory = Inventory();
		var store = Obj("StorePanel", null);
		// The handler and Store_ScreenUI share one object, because Store_ScreenUI finds the
		// handler with GetComponent on its own object.
		var handler = store.AddComponent<Store_Selection_Handler>();
		store.AddComponent<Store_ScreenUI>();
		handler.Object_name = Txt("ItemName", store);
		handler.Object_Image = Img("ItemImage", store);
		handler.Buy_Objects = Obj("BuyButton", store);
		// The price text is a child of the buy button, so it shows and hides with that button.
		handler.object_price = Txt("Price", handler.Buy_Objects);
		handler.ref_store_Setting = inventory;
		handler.Continue_Btn = Obj("ContinueButton", store);
		// These lists repeat Inventory's names and prices, with each id equal to its index. Keep
		// them in step with Weapons, Medkits and Items.
		handler.ref_weapons_Details = Weapons.Select((n, i) => new Store_Selection_Handler.weapons_Details
		{
			ref_weapon_name = n, ref_weapon_id = i, ref_price = 500 * (i + 1), ref_weapon_sprite = new Sprite { name = n }, ref_weapon_image = Img(n + "Icon", store)
		}).ToArray();
		handler.ref_Medikit_Details = Medkits.Select((n, i) => new Store_Selection_Handler.Medikit_Details
		{
			ref_medikit_name = n, ref_medikit_id = i, ref_medikit_price = 50 * (i + 1), ref_medikit_sprite = new Sprite { name = n }, ref_medikit_image = Img(n + "Icon", store)
		}).ToArray();
		// The three popups are children of StorePanel. Their names end in Panel, so Program.Status
		// lists them while they are active.
		handler.ref_buy_Popup = Obj("BuyPanel", store);
		handler.ref_fail_buy_Popup = Obj("BuyFailPanel", store);
		handler.ref_comp_buy_Popup = Obj("BuyCompletePanel", store);
		Activate();
	}

	static GameObject Enemy(string name, GameObject prefabs, Enemy_AI_Human.enemyType type, GameObject rocket)
	{
		// The enemy is built under the inactive Prefabs root, so it is a template. Program.Aim and
		// the tests only count tagged objects without a parent, so a template is never aimed at.
		var g = Obj(name, prefabs);
		g.tag = "Enemy";
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<Animation>();
		g.AddComponent<AudioSource>();
		// The body collider sits BodyHeight up with radius 1. Enemy_Body passes damage to the
		// Enemy_AI_Human found on transform.root, which is the enemy itself only when the enemy
		// has no parent.
		var body = Obj("Body", g, 0, BodyHeight, 0);
		body.AddComponent<Collider>().radius = 1f;
		body.AddComponent<Enemy_Body>();
		var weapon = g.AddComponent<WeaponController>();
		// Both enemy types share one rocket prefab, as projectile 0 and as ref_rpg.
		weapon.projectiles = new[] { rocket };
		var ai = g.AddComponent<Enemy_AI_Human>();
		ai.ref_enemy_type = type;
		ai.ref_enemyMode = Enemy_AI_Human.enemyMode.happy;
		ai.ref_enemyStatus = Enemy_AI_Human.enemyStatus.idle;
		ai.ray_point = Obj("RayPoint", g, 0, BodyHeight, 0);
		// Both muzzles start off.
		ai.ref_muzzle = Obj("Muzzle", g, 0, 1, 1, false);
		ai.ref_bazooka_muzzle = Obj("BazookaMuzzle", g, 0, 1.5f, 1, false);
		ai.ref_rpg = rocket;
		// The rocket is launched from the bazooka muzzle.
		ai.ref_rpg_point = ai.ref_bazooka_muzzle;
		ai.weaponControllr = weapon;
		ai.range_area = 8;
		ai.anger_Threshold = 60;
		ai.attacking_Dist = 12;
		ai.basic_speed = 1.5f;
		ai.player_chase_speed = 4;
		ai.fake_chase_speed = 3;
		ai.ref_Alert_Range = 15;
		ai.ref_death_sound = Clip("enemy_death");
		ai.ref_alertAudio = new[] { Clip("alert_1"), Clip("alert_2") };
		ai.ref_audios = new[] { Clip("enemy_fire"), Clip("enemy_reload") };
		return g;
	}

	/// <summary>A level; one without points has no enemy start points.</summary>
	static LevelMeta LevelMeta(string name, GameObject missions, bool points)
	{
		var g = Obj(name, missions);
		var meta = g.AddComponent<LevelMeta>();
		meta.ref_PlayerPOS = Obj("PlayerPOS", g).transform;
		meta.ref_desire_Level = new LevelMeta.Level_Details
		{
			ref_StartingPOS = points ? new[] { Obj("Start1", g, 0, 0, 20).transform, Obj("Start2", g, 6, 0, 20).transform } : new Transform[0],
			ref_Bazooka_StartingPOS = points ? new[] { Obj("BazookaStart1", g, -6, 0, 20).transform } : new Transform[0],
		};
		meta.DoorsToOpen = new GameObject[0];
		// The waves hold two enemies and then one.
		meta.total_waves = new[] { 2, 1 };
		return meta;
	}

	static MissionMetas Missions(string name, string level, bool points)
	{
		var obj = Obj(name, null);
		var missions = obj.AddComponent<MissionMetas>();
		// Three levels named level plus 1 to 3, such as Level1, Level2 and Level3.
		missions.ref_levelMetas = new[] { LevelMeta(level + "1", obj, points), LevelMeta(level + "2", obj, points), LevelMeta(level + "3", obj, points) };
		return missions;
	}

	/// <summary>A level; with tutorial its tutorial runs, with waves a Scene_Controller runs the wave mode.</summary>
	public static void Level(bool tutorial, bool waves)
	{
		Shared();
		// Prefabs stays off for good, so everything under it is a template.
		var prefabs = Obj("Prefabs", null, active: false);
		Inventory();
		var rocket = Obj("Rocket", prefabs);
		var rifle = Enemy("Rifle_Enemy", prefabs, Enemy_AI_Human.enemyType.ak47holder, rocket);
		var bazooka = Enemy("Bazooka_Enemy", prefabs, Enemy_AI_Human.enemyType.bazookaholder, rocket);

		// In wave mode the waves are the only enemies: the GameController's levels have no start points.
		var missions = Missions("MissionMetas", "Level", !waves);

		// The player, its gun and the main camera; it shows when the game starts.
		var player = Obj("Player", null, 0, 1, 0, false);
		player.tag = "Player";
		player.AddComponent<CharacterController>().radius = 1f;
		var pc = player.AddComponent<Player_Controller>();
		pc.MainPlayer_animation = Obj("PlayerModel", player);
		var playerAnim = pc.MainPlayer_animation.AddComponent<Animation>();
		var gunObj = Obj("Gun", player);
		pc.gun = gunObj.AddComponent<BasicInputExample>();
		gunObj.AddComponent<AudioSource>();
		pc.gun.fire_Sound = Clip("gun_fire");
		pc.gun.muzzle_Flash = Obj("MuzzleFlash", gunObj, active: false);
		pc.ref_blood = Obj("Blood", prefabs);
		pc.blast_effect = Obj("BlastEffect", player, active: false);
		var playerCamera = Obj("PlayerCamera", player, 0, 1, 0);
		// Tagged MainCamera, which is the tag Unity's Camera.main looks for; Program.Aim uses
		// Camera.main.
		playerCamera.tag = "MainCamera";
		playerCamera.AddComponent<Camera>();

		// The HUD.
		var canvas = Obj("Canvas", null, active: false);
		var ui = canvas.AddComponent<UIController>();
		ui.ref_oxygenSoud = canvas.AddComponent<AudioSource>();
		ui.ChangeModeButton = Obj("ChangeModeButton", canvas);
		ui.ChangeModeButton.AddComponent<Button>();
		ui.oxygen_Value = 120;
		ui.Remaining_Time = Txt("Oxygen", canvas);
		ui.ref_skip = Obj("SkipButton", canvas);
		ui.ref_LoadingScreen = Obj("LoadingPanel", canvas, active: false);
		// The status panels in order: pause, complete, fail.
		ui.ref_gameStatusPanel = new[] { Obj("PausePanel", canvas, active: false), Obj("CompletePanel", canvas, active: false), Obj("FailPanel", canvas, active: false) };
		// These arrays are empty, not null.
		ui.ref_objs_To_Hide = new GameObject[0];
		ui.ref_basicUI = new GameObject[0];
		ui.ref_painObj = Obj("Pain", canvas, active: false);
		ui.ref_damgaeFader = Obj("DamageFader", canvas, active: false);
		ui.ref_ammos_Info = Txt("Ammo", canvas);
		ui.ref_HealthBar = Img("HealthBar", canvas);
		ui.ref_OxygenBar = Img("OxygenBar", canvas);
		ui.ref_availble_HealthTEXT = Txt("Medkits", canvas);
		var crossHair = Obj("Crosshair", canvas, active: false);
		ui.ref_crossHair = crossHair.AddComponent<Image>();

		// The helicopter opening: the rotor turns, a camera follows the helicopter.
		var heli = Obj("Helicopter", null, 0, 30, -20);
		// The rotor's y of 32 is given as a position after it is parented to the helicopter at y
		// 30.
		var rotor = Obj("Rotor", heli, 0, 32, -20);
		rotor.AddComponent<Animation>();
		var opening = rotor.AddComponent<Start_Animation_for_heli>();
		opening.filing_enviroment = Obj("HeliEnvironment", null);
		opening.Hide_heli = heli;
		var intro = Obj("Intro", null, active: false);
		opening.Game_play_button = Obj("PlayButton", intro);
		var heliCamera = Obj("HeliCamera", null, 0, 35, -30, false);
		heliCamera.AddComponent<Camera>();
		var follow = heliCamera.AddComponent<Smooth_camra_heli>();
		// Smooth_camra_heli keeps these fields private, so they are written through Set.
		Set(follow, "target", heli.transform);
		Set(follow, "rotationDamping", 2f);
		Set(follow, "heightDamping", 2f);

		var gc = Obj("GameController", null).AddComponent<GameController>();
		gc.ref_canvas = canvas;
		gc.ref_intro = intro;
		gc.ref_videoObjs = Obj("VideoPanel", null, active: false);
		gc.mov_player = Obj("PlayerMovement", player);
		gc.ref_gameText = Txt("Kills", canvas);
		gc.ref_textPts = Txt("Score", canvas);
		gc.ref_PlayerAnim = playerAnim;
		gc.ref_objs = new[] { crossHair, Obj("FireButton", canvas, active: false) };
		gc.scorePrefab = Obj("ScorePopup", prefabs);
		gc.player = player;
		gc.ref_playerController = player;
		gc.h1 = Obj("Health1", canvas);
		gc.h2 = Obj("Health2", canvas);
		gc.h3 = Obj("Health3", canvas);
		gc.ref_HealthSlider = ui.ref_HealthBar;
		gc.ref_damgeEffects = Obj("DamageEffects", canvas, active: false);
		gc.ref_Joystic = Obj("Joystick", canvas, active: false);
		// GameController only gets the main missions. In wave mode those missions have no start
		// points, so the only enemies are the ones Scene_Controller brings in waves.
		gc.ref_modes = new[] { missions };
		gc.ref_sky_city = new Material { name = "sky_city" };
		gc.Heli_Camra = heliCamera;
		gc.player_Camera = playerCamera;
		gc.heli_skip_button = Obj("HeliSkipButton", null, active: false);
		gc.barell_effect = Obj("BarrelEffect", prefabs);
		gc.enemiesList = new[] { rifle, bazooka };
		gc.ref_totalEnemiesMetas = new GameController.EnemyMeta[0];

		var barrel = Obj("Barrel", null, 10, 0.5f, 10);
		// A tagged barrel at (10, 0.5, 10) with a collider of radius 1. Its explosion script
		// starts disabled, with a damage radius of 8.
		barrel.tag = "Obstacle";
		barrel.AddComponent<Collider>().radius = 1f;
		barrel.AddComponent<MeshRenderer>();
		var explosion = barrel.AddComponent<barelExplosion>();
		explosion.enabled = false;
		explosion.damage_radius = 8;
		explosion.ref_explos = Clip("explosion");

		// The healing loader, shown by its button.
		var hand = Obj("HelpingHand", null).AddComponent<UI_helpingHand1>();
		var healing = Obj("HealingPanel", hand.gameObject, active: false);
		hand.helpingHand = Img("Hand", hand.gameObject);
		hand.helping_Loader = Img("HealingLoader", healing);
		// The healing loader starts empty, and its panel starts off.
		hand.helping_Loader.fillAmount = 0;
		hand.ref_healing = Txt("Healing", healing);
		hand.loading_value = 0.01f;

		// The Tutorial root ends up active only when tutorial is true. Otherwise its objects are
		// built but stay off.
		var tutorialObj = Obj("Tutorial", null, active: tutorial);
		var tut = tutorialObj.AddComponent<Tutorial_Game>();
		tut.ref_screen = Obj("Fader", tutorialObj).AddComponent<ScreenFader>();
		tut.ref_screen.ref_fadeImage = tut.ref_screen.gameObject.AddComponent<Image>();
		tut.rf_skip_btn = Obj("TutorialSkip", tutorialObj);
		tut.rf_skip_Text = Txt("TutorialSkipText", tut.rf_skip_btn);
		// Only the first tutorial panel starts visible.
		tut.ref_tutorials = new[] { Obj("Tutorial1Panel", tutorialObj), Obj("Tutorial2Panel", tutorialObj, active: false) };
		tut.ref_audioS = tutorialObj.AddComponent<AudioSource>();
		tut.ref_clip = Clip("typing");
		tut.txt = Txt("TutorialText", tutorialObj);

		// SceneController ends up active only in wave mode.
		var waveObj = Obj("SceneController", null, active: waves);
		var wave = waveObj.AddComponent<Scene_Controller>();
		wave.ref_enemies_List = new[] { rifle, bazooka };
		// In wave mode, Scene_Controller gets its own WaveMetas: Wave1 to Wave3, all with start
		// points. Otherwise it shares the main missions.
		wave.ref_modes = new[] { waves ? Missions("WaveMetas", "Wave", true) : missions };
		// One Activate switches on every root built above, in creation order, starting with
		// SoundController and Admob.
		Activate();
	}
}
