using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a fresh engine with the example's scenes, as the game starts.</summary>
public abstract class Play
{
	protected Play()
	{
		Engine.Reset();
		Scenes.Register();
		Shared.selected_Mission = 1;
		Shared.selected_Level = 1;
		Billing.InAppBilling.paid = false;
	}

	protected static Game_Controller Shared => Singleton<Game_Controller>.Instance;
	protected static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
	protected static T Get<T>(string name) where T : class => Obj(name).GetComponent<T>();
	protected static GameObject[] Enemies => Engine.Objects.Where(o => o.CompareTag("Enemy") && o.transform.parent == null).ToArray();
	protected static string FxPlayed => Get<SoundController>("SoundController").ref_AudioSourceFX.played?.name;

	/// <summary>Loads a level, skips the opening and starts the game, as the buttons do.</summary>
	protected static GameController StartLevel(string scene = "Level")
	{
		Program.Load(scene);
		Get<Start_Animation_for_heli>("Rotor").objects_active();
		var gc = Get<GameController>("GameController");
		gc.Start_Video();
		Engine.Run(12.3f);
		return gc;
	}

	protected static void Fire()
	{
		Engine.Press(KeyCode.F);
		Engine.Frame(0.05f);
	}
}
