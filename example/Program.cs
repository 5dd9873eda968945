using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads a scene, then reads commands from standard input, one a line, and
/// prints the scene, the texts that show and the panels that show after each.
///   wait S                     runs S seconds of frames
///   key K                      presses key K (F, Escape) for one frame
///   click OBJECT METHOD [ARG]  calls a public method on the active object, as a UI button does
///   aim                        turns the main camera to the nearest enemy
///   load SCENE                 loads another scene
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Load(args.Length > 0 ? args[0] : "Splash");
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				switch (words[0])
				{
					case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
					case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); Engine.Frame(0.05f); break;
					case "click": Click(words[1], words[2], words.Length > 3 ? words[3] : null); break;
					case "aim": Aim(); break;
					case "load": Load(words[1]); break;
					default: Console.WriteLine("unknown command: " + words[0]); continue;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
				continue;
			}
			Console.WriteLine(Status());
		}
	}

	/// <summary>Loads a scene and runs its first frame, before which no input reaches it.</summary>
	public static void Load(string scene)
	{
		Engine.Load(scene);
		Engine.Frame(0.05f);
	}

	/// <summary>Calls METHOD on a component of the active object OBJECT, as a button's OnClick does.</summary>
	public static void Click(string obj, string method, string arg = null)
	{
		var target = GameObject.Find(obj) ?? throw new ArgumentException("no active object " + obj);
		foreach (var c in target.GetComponents<Component>())
		{
			var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) continue;
			m.Invoke(c, arg == null ? null : new object[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType) });
			return;
		}
		throw new ArgumentException("no method " + method + " on " + obj);
	}

	/// <summary>Turns the main camera to the nearest living enemy, as the look control does.</summary>
	public static void Aim()
	{
		var cam = Camera.main ?? throw new InvalidOperationException("no main camera");
		var enemy = Engine.Objects.Where(o => o.activeInHierarchy && o.CompareTag("Enemy") && o.transform.parent == null)
			.OrderBy(o => Vector3.Distance(o.transform.position, cam.transform.position)).FirstOrDefault()
			?? throw new InvalidOperationException("no enemy");
		cam.transform.LookAt(enemy.transform.position + new Vector3(0, Scenes.BodyHeight, 0));
	}

	public static string Status()
	{
		var shown = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
		var texts = shown.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled && t.text != "").Select(t => t.name + ": " + t.text.Replace("\n", " "));
		var panels = shown.Where(o => o.name.EndsWith("Panel")).Select(o => o.name);
		return "[" + Engine.Scene + "] " + string.Join(" | ", texts) + " | panels: " + string.Join(", ", panels);
	}
}
