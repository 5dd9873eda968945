/*
 * Drives each game scene through the engine by loading it, calling its UI handlers directly and
 * stepping frames, then checks what shows: active objects, texts, played clips, time scale and
 * scene names. Timing checks bracket a deadline from both sides, one run stopping just short of it
 * and the next run passing it. Engine.Run counts real seconds in 0.05-second frames, so it keeps
 * stepping frames even while timeScale is 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, started as Unity starts it.</summary>
public class JobTests : Play
{
	/// <summary>
	/// Run(2.4f) is 48 frames, short of the 2.5-second mark, so the splash is still loaded with its
	/// clip played; 0.2 s more passes the mark and the menu loads at the end of a frame.
	/// </summary>
	[Fact]
	public void Splash_plays_its_clip_and_loads_the_menu_after_two_and_a_half_seconds()
	{
		Engine.Load("Splash");
		Engine.Run(2.4f);
		Assert.Equal("splash", Get<AudioSource>("Splash").played.name);
		Assert.Equal("Splash", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Main_MenuS", Application.loadedLevelName);
	}

	/// <summary>
	/// Restarting from pause must set timeScale back to 1 within one frame, and the Loading scene
	/// comes in between, giving way to Level within 0.1 s more.
	/// </summary>
	[Fact]
	public void Restart_goes_through_loading_back_to_the_level_at_normal_speed()
	{
		var gc = StartLevel();
		gc.pauseMethod();
		gc.restartMethod();
		Assert.Equal("button", FxPlayed);
		Engine.Frame(0.05f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Loading", Application.loadedLevelName);
		Engine.Run(0.1f);
		Assert.Equal("Level", Application.loadedLevelName);
	}

	/// <summary>
	/// Weapons cycle as a ring: Next from the first item gives Shotgun then Sniper, and Previous
	/// from the first wraps to Sniper, so Next from Sniper returns to Rifle. A Shotgun pref of 1
	/// marks it owned, which shows Continue in place of Buy.
	/// </summary>
	[Fact]
	public void Store_cycles_weapons_and_shows_owned_or_locked()
	{
		Program.Load("Menu");
		var store = Get<Store_Selection_Handler>("StorePanel");
		Assert.True(store.isweaponactive);
		PlayerPrefs.SetInt("Shotgun", 1);
		store.Selection_Buttons("Next");
		Assert.Equal("Shotgun", Get<Text>("ItemName").text);
		Assert.True(Obj("ContinueButton").activeSelf);
		Assert.False(Obj("BuyButton").activeSelf);
		store.Selection_Buttons("Next");
		Assert.Equal("Sniper", Get<Text>("ItemName").text);
		Assert.Equal("Sniper", Get<Image>("ItemImage").sprite.name);
		Assert.True(Obj("BuyButton").activeSelf);
		Assert.Equal("2000", Get<Text>("Price").text);
		store.Clicks_Handler("Medikit");
		store.Selection_Buttons("Next");
		Assert.Equal("Medkit", Get<Text>("ItemName").text);
		Assert.Equal("100", Get<Text>("Price").text);
		// Each tab opens again on its first item, and cycling goes on from there.
		store.Clicks_Handler("Weapon");
		store.Selection_Buttons("Previous");
		Assert.Equal("Sniper", Get<Text>("ItemName").text);
		store.Selection_Buttons("Next");
		Assert.Equal("Rifle", Get<Text>("ItemName").text);
		store.Clicks_Handler("Medikit");
		store.Selection_Buttons("Next");
		Assert.Equal("Medkit", Get<Text>("ItemName").text);
	}

	/// <summary>
	/// Without a paid purchase, Buy shows the fail panel and leaves the Shotgun pref at 0; setting
	/// Billing.InAppBilling.paid lets the same click grant it and show the complete panel.
	/// </summary>
	[Fact]
	public void Store_buying_grants_nothing_unpaid_and_the_weapon_when_paid()
	{
		Program.Load("Menu");
		var store = Get<Store_Selection_Handler>("StorePanel");
		store.Selection_Buttons("Next");
		store.Buy_Click();
		Assert.True(Obj("BuyFailPanel").activeSelf);
		Assert.False(Obj("BuyCompletePanel").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Shotgun"));
		Billing.InAppBilling.paid = true;
		store.Buy_Click();
		Assert.Equal(1, PlayerPrefs.GetInt("Shotgun"));
		Assert.True(Obj("BuyCompletePanel").activeSelf);
	}

	/// <summary>
	/// Level 2 and health 2 turn on only the second of each set of three objects, and this set-up
	/// opens on the intro without the helicopter. Loading Level a second time checks that the
	/// static heathMultiplier stays 30 instead of growing.
	/// </summary>
	[Fact]
	public void Level_set_up_follows_the_selected_level_health_and_medkits()
	{
		Shared.selected_Level = 2;
		PlayerPrefs.SetInt("health", 2);
		PlayerPrefs.SetInt("Madikit", 2);
		Program.Load("Level");
		Assert.Equal(new[] { false, true, false }, new[] { "Level1", "Level2", "Level3" }.Select(n => Obj(n).activeSelf));
		Assert.Equal(" : 0 / 3", Get<Text>("Kills").text);
		Assert.Equal(new[] { false, true, false }, new[] { "Health1", "Health2", "Health3" }.Select(n => Obj(n).activeSelf));
		Assert.True(Obj("Intro").activeSelf);
		Assert.False(Obj("Helicopter").activeSelf);
		Assert.False(Obj("HeliSkipButton").activeSelf);
		Assert.Equal(30, GameController.heathMultiplier);
		Program.Load("Level");
		Assert.Equal(30, GameController.heathMultiplier);
	}

	/// <summary>
	/// The rotor turns 75 degrees in one 0.05 s frame, 1500 degrees a second. The helicopter is
	/// turned to 90 degrees of yaw before the camera is read, so the expected camera point depends
	/// on that turn. At 16.85 s the intro is still hidden; by 17.05 s the player camera, intro and
	/// HUD are back and the helicopter is gone.
	/// </summary>
	[Fact]
	public void Helicopter_opening_reveals_the_level_after_17_seconds_behind_a_following_camera()
	{
		Program.Load("Level");
		Assert.True(Obj("HeliCamera").activeSelf);
		Assert.False(Obj("PlayerCamera").activeSelf);
		Assert.True(Obj("HeliSkipButton").activeSelf);
		var rotor = Obj("Rotor").transform;
		float yaw = rotor.eulerAngles.y;
		Engine.Frame(0.05f);
		Assert.Equal((yaw + 75) % 360, rotor.eulerAngles.y, 1);
		Obj("Helicopter").transform.rotation = Quaternion.Euler(0, 90, 0);
		Engine.Run(16.8f);
		Assert.False(Obj("Intro").activeSelf);
		var cam = Obj("HeliCamera").transform.position;
		Assert.Equal(-10f, cam.x, 1);
		Assert.Equal(-20f, cam.z, 1);
		Assert.Equal(35f, cam.y, 1);
		Engine.Run(0.2f);
		Assert.True(Obj("PlayerCamera").activeSelf);
		Assert.True(Obj("Intro").activeSelf);
		Assert.True(Obj("Canvas").activeSelf);
		Assert.False(Obj("Helicopter").activeSelf);
	}

	/// <summary>
	/// The video lasts about 12 seconds: still shown at 11.9 s, gone by 12.2 s. Enemy names are
	/// sorted so the check does not depend on spawn order, and 9 more seconds are enough for a
	/// voice clip.
	/// </summary>
	[Fact]
	public void Level_start_shows_the_HUD_places_the_player_and_spawns_the_enemies()
	{
		Program.Load("Level");
		Get<GameController>("GameController").Start_Video();
		Engine.Run(11.9f);
		Assert.True(Obj("VideoPanel").activeSelf);
		Engine.Run(0.3f);
		Assert.False(Obj("VideoPanel").activeSelf);
		Assert.False(Obj("Intro").activeSelf);
		Assert.True(Obj("Canvas").activeSelf && Obj("Crosshair").activeSelf && Obj("Joystick").activeSelf);
		Assert.Equal(1f, Obj("Player").transform.position.y, 3);
		Assert.Equal(new[] { "Bazooka_Enemy", "Rifle_Enemy", "Rifle_Enemy" }, Enemies.Select(e => e.name).OrderBy(n => n));
		Engine.Run(9f);
		Assert.StartsWith("voice_", FxPlayed);
	}

	/// <summary>
	/// The enemy nearest the player is taken as the one the aimed shot reaches; one shot leaves it
	/// at 50 health with its blood spawned at the root. By 0.3 s later the fire animation is back
	/// to the aim idle, and the blast effect hides again within 1.1 s.
	/// </summary>
	[Fact]
	public void Player_fire_hits_the_enemy_in_the_sights()
	{
		StartLevel();
		Program.Aim();
		var enemy = Enemies.OrderBy(e => Vector3.Distance(e.transform.position, Obj("Player").transform.position)).First().GetComponent<Enemy_AI_Human>();
		Fire();
		Assert.Equal("gun_fire", Get<AudioSource>("Gun").played.name);
		Assert.True(Obj("MuzzleFlash").activeSelf);
		Assert.Equal("Standing_Fire_One_Shot1", Get<Animation>("PlayerModel").playing);
		Assert.Equal(50f, enemy.health);
		Assert.Contains(Engine.Objects, o => o.name == "Blood" && o.transform.parent == null);
		Assert.Equal("death_voice", FxPlayed);
		Engine.Run(0.3f);
		Assert.Equal("Standing_Aim_Idle", Get<Animation>("PlayerModel").playing);
		var player = Get<Player_Controller>("Player");
		player.Btn_FireGernade();
		Assert.Equal("Granade_Tos", Get<Animation>("PlayerModel").playing);
		player.Bazooka_blast();
		Assert.True(Obj("BlastEffect").activeSelf);
		Engine.Run(1.1f);
		Assert.False(Obj("BlastEffect").activeSelf);
	}

	/// <summary>
	/// The enemy's agent is turned off so it stays at (12, 0, 12), and the engine's camera casts
	/// along its forward, so LookAt aims the shot at the barrel. One frame after firing, the blast
	/// has hidden the barrel, killed the enemy and left the player at half health; the barrel
	/// object itself is gone within a second.
	/// </summary>
	[Fact]
	public void Shooting_a_barrel_explodes_it_and_hurts_what_is_in_range()
	{
		var gc = StartLevel();
		var enemy = Enemies[0];
		enemy.GetComponent<NavMeshAgent>().enabled = false;
		enemy.transform.position = new Vector3(12, 0, 12);
		Obj("Player").transform.position = new Vector3(5, 1, 5);
		Camera.main.transform.LookAt(Obj("Barrel").transform.position);
		Fire();
		Engine.Frame(0.05f);
		Assert.False(Get<MeshRenderer>("Barrel").enabled);
		Assert.Contains(Engine.Objects, o => o.name == "BarrelEffect" && o.transform.parent == null && o.transform.position.y == -0.5f);
		Assert.Equal(Enemy_AI_Human.enemyStatus.death, enemy.GetComponent<Enemy_AI_Human>().ref_enemyStatus);
		Assert.Equal(0.5f, gc.ref_HealthSlider.fillAmount, 3);
		Engine.Run(1f);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Barrel");
	}

	/// <summary>
	/// Moving the player to (0, 1, 8) makes every enemy aggressive within two frames. The rifle
	/// holder then gets 3 s to switch to its fake chase or attack, and the loop gives it up to 200
	/// frames, 10 seconds, to start reloading.
	/// </summary>
	[Fact]
	public void Enemies_see_the_player_chase_and_attack()
	{
		var gc = StartLevel();
		var ais = Enemies.Select(e => e.GetComponent<Enemy_AI_Human>()).ToArray();
		Assert.All(ais, ai => Assert.Equal(Enemy_AI_Human.enemyStatus.petroling, ai.ref_enemyStatus));
		Obj("Player").transform.position = new Vector3(0, 1, 8);
		Engine.Frame(0.05f);
		Engine.Frame(0.05f);
		Assert.All(ais, ai => Assert.Equal(Enemy_AI_Human.enemyMode.aggressive, ai.ref_enemyMode));
		Engine.Run(1f);
		Assert.Contains(ais, ai => ai.ref_enemyStatus == Enemy_AI_Human.enemyStatus.attacking);
		Engine.Run(1f);
		Assert.True(gc.ref_HealthSlider.fillAmount < 1f);
		Assert.Contains(Engine.Objects, o => o.name == "Rocket" && o.transform.parent == null);
		var rifle = ais.First(ai => ai.ref_enemy_type == Enemy_AI_Human.enemyType.ak47holder);
		Engine.Run(3f);
		Assert.Contains(rifle.ref_enemyStatus, new[] { Enemy_AI_Human.enemyStatus.fake_chasing, Enemy_AI_Human.enemyStatus.fake_attacking });
		for (int i = 0; i < 200 && rifle.GetComponent<Animation>().playing != "Reload_standing"; i++) Engine.Frame(0.05f);
		Assert.Equal("Reload_standing", rifle.GetComponent<Animation>().playing);
	}

	/// <summary>
	/// From 0.12, a single enemy hit is enough for death: the death animation plays and movement
	/// turns off at once, and the fail panel follows within 0.3 s.
	/// </summary>
	[Fact]
	public void Player_dies_at_ten_percent_health()
	{
		var gc = StartLevel();
		gc.ref_HealthSlider.fillAmount = 0.12f;
		gc.updatePlayerHealthBar("enemy");
		Assert.Equal("Dead_2", gc.ref_PlayerAnim.playing);
		Assert.False(Obj("PlayerMovement").activeSelf);
		Engine.Run(0.3f);
		Assert.True(Obj("FailPanel").activeSelf);
	}

	/// <summary>
	/// Three kills give a score of 60, 20 each. The completion sound plays within 2.1 s, while the
	/// complete panel appears only between 2.1 and 7.1 s.
	/// </summary>
	[Fact]
	public void Killing_every_enemy_scores_and_completes_the_level()
	{
		StartLevel();
		foreach (var enemy in Enemies) enemy.GetComponent<Enemy_AI_Human>().ApplyDamage(100);
		Assert.Equal(" : 3 / 3", Get<Text>("Kills").text);
		Assert.Equal(" : 60", Get<Text>("Score").text);
		Engine.Run(2.1f);
		Assert.Equal("game_complete", FxPlayed);
		Assert.False(Obj("CompletePanel").activeSelf);
		Engine.Run(5f);
		Assert.True(Obj("CompletePanel").activeSelf);
	}

	/// <summary>
	/// Both buttons take effect within 0.15 s, three frames, and the pause panel follows the time
	/// scale.
	/// </summary>
	[Fact]
	public void HUD_pause_stops_time_and_resume_starts_it_again()
	{
		StartLevel();
		var ui = Get<UIController>("Canvas");
		ui.ButtonClicked("Pause");
		Engine.Run(0.15f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Obj("PausePanel").activeSelf);
		ui.ButtonClicked("Resume");
		Engine.Run(0.15f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Obj("PausePanel").activeSelf);
	}

	/// <summary>
	/// UpdateGameStatus counts one kill and writes it in the Enemies:1/3 form. After the menu
	/// loads, the old SoundController compares equal to null because the engine's == treats
	/// destroyed objects as null, and Shared now points at the menu's own one.
	/// </summary>
	[Fact]
	public void GameController_main_menu_drops_the_sound_controller_and_loads_the_menu()
	{
		var gc = StartLevel();
		var sound = Get<SoundController>("SoundController");
		gc.UpdateGameStatus();
		Assert.Equal("Enemies:1/3", Get<Text>("Kills").text);
		gc.pauseMethod();
		gc.mainMenuMethod();
		Assert.Equal(1f, Time.timeScale);
		Engine.Frame(0.05f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(sound == null);
		Assert.Equal(Shared.ref_soundController, Get<SoundController>("SoundController"));
	}

	/// <summary>
	/// After 1 s the shown text is a proper prefix of the localized story, at least 5 characters
	/// long, so it is typed over time rather than set at once. The first panel gives way to the
	/// second by 15.1 s, which hides the joystick until it closes by 23.1 s.
	/// </summary>
	[Fact]
	public void Tutorial_types_its_text_then_moves_on_and_sets_the_game_up()
	{
		Engine.Load("Tutorial");
		Engine.Run(1f);
		string story = SmartLocalization.LanguageManager.Instance.GetTextValue("key_tutorialText");
		Assert.Equal("Skip", Get<Text>("TutorialSkipText").text);
		Assert.StartsWith(Get<Text>("TutorialText").text, story);
		Assert.InRange(Get<Text>("TutorialText").text.Length, 5, story.Length - 1);
		Engine.Run(14.1f);
		Assert.False(Obj("Tutorial1Panel").activeSelf);
		Assert.True(Obj("Tutorial2Panel").activeSelf);
		Assert.False(Obj("Joystick").activeSelf);
		Engine.Run(8f);
		Assert.False(Obj("Tutorial2Panel").activeSelf);
		Assert.True(Obj("Joystick").activeSelf);
	}

	/// <summary>
	/// One frame fills the loader to 1 percent; within 100 more frames, 5 seconds, it hides its
	/// panel and sets the fill back to 0.
	/// </summary>
	[Fact]
	public void Healing_loader_fills_then_hides_and_resets()
	{
		Program.Load("Level");
		Shared.ref_UIHelpingHand1.show_helpingLoader();
		Engine.Frame(0.05f);
		Assert.Equal("Healing 1 %", Get<Text>("Healing").text);
		for (int i = 0; i < 100; i++) Engine.Frame(0.05f);
		Assert.False(Obj("HealingPanel").activeSelf);
		Assert.Equal(0f, Get<Image>("HealingLoader").fillAmount);
	}

	/// <summary>
	/// Wave mode spawns nothing until start_Game, then waves come about a second apart: one enemy
	/// by 1.05 s, two by 2.05 s. After those die the next wave arrives between 0.9 and 1.05 s
	/// later, and once its single enemy dies the status turns Complete between 2.9 and 3.1 s after.
	/// </summary>
	[Fact]
	public void Wave_mode_spawns_wave_after_wave_and_completes_three_seconds_after_the_last()
	{
		StartLevel("Waves");
		Assert.Empty(Enemies);
		Get<Scene_Controller>("SceneController").start_Game();
		Engine.Run(1.05f);
		Assert.Single(Enemies);
		Engine.Run(1f);
		Assert.Equal(2, Enemies.Length);
		foreach (var enemy in Enemies) enemy.GetComponent<Enemy_AI_Human>().ApplyDamage(100);
		Engine.Run(0.9f);
		Assert.Empty(Enemies);
		Engine.Run(0.15f);
		Assert.Single(Enemies);
		Enemies[0].GetComponent<Enemy_AI_Human>().ApplyDamage(100);
		Engine.Run(2.9f);
		Assert.Equal(UIController.GameStatus.None, Get<UIController>("Canvas").ref_gameStatus);
		Engine.Run(0.2f);
		Assert.Equal(UIController.GameStatus.Complete, Get<UIController>("Canvas").ref_gameStatus);
	}
}
