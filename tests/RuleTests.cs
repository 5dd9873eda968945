/*
 * Checks the game's rules by loading a scene, calling its handlers directly and then running the
 * engine for set spans before checking panels, texts, colours and saved prefs. Each test sets its
 * own scene and values, so none depends on another's state. Waits are chosen to land just past the
 * delays the assertions need, such as 0.15 after a button or 2.05 after a weapon change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void Player_damage_depends_on_source_and_level_and_stops_after_death()
	{
		Program.Load("Level");
		var gc = Get<GameController>("GameController");
		// Resets the bar to full before each hit, so the returned loss is that one hit's damage
		// alone.
		float Hit(int level, string source)
		{
			Shared.selected_Level = level;
			gc.ref_HealthSlider.fillAmount = 1;
			gc.updatePlayerHealthBar(source);
			return 1 - gc.ref_HealthSlider.fillAmount;
		}
		// An enemy hit costs 0.02 at level 1 and 0.04 at level 5, while barrel hits cost fixed
		// amounts of 0.5 and 0.35.
		Assert.Equal(0.02f, Hit(1, "enemy"), 4);
		Assert.Equal(0.04f, Hit(5, "enemy"), 4);
		Assert.Equal(0.5f, Hit(1, "barell"), 4);
		Assert.Equal(0.35f, Hit(1, "barell bazooka"), 4);
		// A 0.5 barrel hit on a 0.3 bar empties it, and the further hit then leaves a refilled 0.5
		// bar untouched.
		gc.ref_HealthSlider.fillAmount = 0.3f;
		gc.updatePlayerHealthBar("barell");
		gc.ref_HealthSlider.fillAmount = 0.5f;
		gc.updatePlayerHealthBar("barell");
		Assert.Equal(0.5f, gc.ref_HealthSlider.fillAmount);
	}

	[Fact]
	public void Store_previous_wraps_weapons_past_the_first_offered_and_medkits_past_zero()
	{
		Program.Load("Menu");
		var store = Get<Store_Selection_Handler>("StorePanel");
		// Previous from the first weapon must wrap round to the last one offered.
		store.Selection_Buttons("Previous");
		Assert.Equal("Sniper", Get<Text>("ItemName").text);
		// Switching to medkits must show the Buy button before the second Previous wraps past the
		// first medkit.
		store.Clicks_Handler("Medikit");
		Assert.True(Obj("BuyButton").activeSelf);
		store.Selection_Buttons("Previous");
		Assert.Equal("Big_Medkit", Get<Text>("ItemName").text);
	}

	[Fact]
	public void Store_paid_medkit_adds_one_to_those_held()
	{
		Program.Load("Menu");
		var store = Get<Store_Selection_Handler>("StorePanel");
		store.Clicks_Handler("Medikit");
		// Marks the purchase as paid before Buy, so the success branch runs.
		Billing.InAppBilling.paid = true;
		store.Buy_Click();
		// The count is read under the key "Madikit", and 2 means one held plus the one just
		// bought.
		Assert.Equal(2, PlayerPrefs.GetInt("Madikit"));
		Assert.True(Obj("BuyCompletePanel").activeSelf);
	}

	[Fact]
	public void Health_bar_turns_yellow_then_red_and_fails_at_zero()
	{
		StartLevel();
		var ui = Get<UIController>("Canvas");
		// Total damage of 40 turns the bar yellow and 65 turns it red, and 115 empties it.
		ui.damage_HealthBAR(40);
		Assert.Equal(Color.yellow, ui.ref_HealthBar.color);
		ui.damage_HealthBAR(25);
		Assert.Equal(Color.red, ui.ref_HealthBar.color);
		Assert.True(Obj("Pain").activeSelf);
		ui.damage_HealthBAR(50);
		// The fail panel appears only after a delay, so the engine runs for 0.3 first.
		Engine.Run(0.3f);
		Assert.True(Obj("FailPanel").activeSelf);
	}

	[Fact]
	public void Running_out_of_oxygen_fails_the_level()
	{
		StartLevel();
		var ui = Get<UIController>("Canvas");
		ui.oxygen_Value = 1f;
		Engine.Run(0.5f);
		// The label reads "0" well before the fail panel shows, which takes a further 0.8.
		Assert.Equal("0", ui.Remaining_Time.text);
		Engine.Run(0.8f);
		Assert.True(Obj("FailPanel").activeSelf);
	}

	[Fact]
	public void A_completed_level_ignores_a_later_failure()
	{
		StartLevel();
		var ui = Get<UIController>("Canvas");
		// Completion comes first, so the later failure must not show its panel even 7.1 later.
		ui.GameCompleted();
		ui.GameFailed();
		Engine.Run(7.1f);
		Assert.False(Obj("FailPanel").activeSelf);
		Assert.True(Obj("CompletePanel").activeSelf);
	}

	[Fact]
	public void Escape_pauses_once_and_freezes_oxygen()
	{
		StartLevel();
		Engine.Press(KeyCode.Escape);
		// One frame lets the key press be read.
		Engine.Frame(0.05f);
		Assert.True(Obj("PausePanel").activeSelf);
		string oxygen = Get<Text>("Oxygen").text;
		float left = Get<UIController>("Canvas").oxygen_Value;
		Engine.Run(5f);
		// With the time scale at zero, five seconds must change neither the oxygen value nor its
		// label.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(left, Get<UIController>("Canvas").oxygen_Value);
		Assert.Equal(oxygen, Get<Text>("Oxygen").text);
	}

	[Fact]
	public void Medkit_restores_health_and_oxygen_only_while_one_is_held()
	{
		StartLevel();
		var ui = Get<UIController>("Canvas");
		ui.damage_HealthBAR(50);
		float oxygen = ui.oxygen_Value;
		ui.consume_Health();
		Assert.Equal(1f, ui.ref_HealthBar.fillAmount);
		Assert.Equal(Color.green, ui.ref_HealthBar.color);
		Assert.Equal("0", Get<Text>("Medkits").text);
		Engine.Run(1.05f);
		// The medkit adds 15 oxygen, and 1.05 of it has drained since: oxygen + 15 − 1.05, checked
		// to one decimal.
		Assert.Equal(oxygen + 15 - 1.05f, ui.oxygen_Value, 1);
		ui.damage_HealthBAR(50);
		// No medkits are held now, so the bar stays at 0.5.
		ui.consume_Health();
		Assert.Equal(0.5f, ui.ref_HealthBar.fillAmount, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("Madikit"));
	}

	[Fact]
	public void Restart_reloads_the_level_and_next_raises_the_level()
	{
		var gc = StartLevel();
		Get<UIController>("Canvas").ButtonClicked("Restart");
		Engine.Run(0.15f);
		// The destroyed controller compares equal to null under Unity's equality.
		Assert.True(gc == null);
		Assert.Equal(1, Shared.selected_Level);
		StartLevel();
		Get<UIController>("Canvas").ButtonClicked("Next");
		Engine.Run(0.15f);
		Assert.Equal(2, Shared.selected_Level);
		Assert.True(Obj("Level2").activeSelf);
		Assert.True(Obj("Intro").activeSelf);
	}

	[Fact]
	public void HUD_buttons_lock_weapon_change_toggle_zoom_and_pulse_jump()
	{
		StartLevel();
		var ui = Get<UIController>("Canvas");
		ui.weaponChange();
		Assert.False(Get<Button>("ChangeModeButton").interactable);
		Engine.Run(2.05f);
		// The change button is locked for 2 seconds, so 2.05 is just past that.
		Assert.True(Get<Button>("ChangeModeButton").interactable);
		ui.zoom();
		Assert.False(ui.ref_crossHair.enabled);
		ui.jump();
		Assert.True(ui.can_Jump);
		// The jump flag lasts under 0.15, and a second jump inside the cooldown is refused until a
		// further 1 has passed.
		Engine.Run(0.15f);
		Assert.False(ui.can_Jump);
		ui.jump();
		Assert.False(ui.can_Jump);
		Engine.Run(1f);
		ui.jump();
		Assert.True(ui.can_Jump);
	}

	[Fact]
	public void Enemy_hurt_below_its_threshold_is_alerted_and_its_death_is_reported_once()
	{
		var gc = StartLevel();
		var enemy = Enemies.First(e => e.name == "Rifle_Enemy");
		var ai = enemy.GetComponent<Enemy_AI_Human>();
		// Off the ground no point around the player is on the mesh: the chase starts all the same.
		Obj("Player").transform.position = new Vector3(0, 10, 0);
		// 50 damage to the body part is below the threshold that kills, so it only alerts the
		// enemy.
		Engine.Objects.First(o => o.name == "Body" && o.transform.root == enemy.transform).GetComponent<Enemy_Body>().Damage_Enemey(50);
		Assert.Equal(Enemy_AI_Human.enemyMode.aggressive, ai.ref_enemyMode);
		Engine.Frame(0.05f);
		Assert.Equal(Enemy_AI_Human.enemyStatus.chasing, ai.ref_enemyStatus);
		ai.ApplyDamage(50);
		Assert.Equal(Enemy_AI_Human.enemyStatus.death, ai.ref_enemyStatus);
		Assert.Equal("Untagged", enemy.tag);
		Assert.Equal("Daying_on_belt", enemy.GetComponent<Animation>().playing);
		Assert.Equal(1, gc.enemy_counter);
		// Aims at body height so the shot hits the dead enemy and can show that no second death is
		// counted.
		Camera.main.transform.LookAt(enemy.transform.position + new Vector3(0, Scenes.BodyHeight, 0));
		Fire();
		ai.ApplyDamage(50);
		Assert.Equal(1, gc.enemy_counter);
		// The body is removed within 5 seconds of death.
		Engine.Run(5f);
		Assert.True(enemy == null);
	}

	[Fact]
	public void Skipping_the_tutorial_sets_the_game_up_at_once_and_stops_its_timeline()
	{
		Engine.Load("Tutorial");
		Engine.Run(1f);
		Get<Tutorial_Game>("Tutorial").skipTutorials();
		Assert.True(Obj("Joystick").activeSelf);
		Assert.False(Obj("TutorialSkip").activeSelf);
		Assert.Equal("", Get<Text>("TutorialText").text);
		// 16 seconds on, no later tutorial step must have shown a panel or text.
		Engine.Run(16f);
		Assert.False(Obj("Tutorial2Panel").activeSelf);
		Assert.Equal("", Get<Text>("TutorialText").text);
	}

	[Fact]
	public void Skipping_the_opening_reveals_the_level_at_once()
	{
		Program.Load("Level");
		// Skipping the opening must show the camera, HUD and play button and hide the helicopter
		// and its setting.
		Get<Start_Animation_for_heli>("Rotor").objects_active();
		Assert.True(Obj("PlayerCamera").activeSelf && Obj("Canvas").activeSelf && Obj("PlayButton").activeInHierarchy);
		Assert.False(Obj("Helicopter").activeSelf || Obj("HeliEnvironment").activeSelf);
	}
}
