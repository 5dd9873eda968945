// Stand-in for SmartLocalization's LanguageManager: reads the game's language file, lines of
// key=value in Language.txt beside the game, and gives the text stored under a key, or null.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance => instance ??= new LanguageManager(Path.Combine(AppContext.BaseDirectory, "Language.txt"));

		LanguageManager(string file)
		{
			foreach (var line in File.ReadAllLines(file))
			{
				int at = line.IndexOf('=');
				if (at > 0) texts[line.Substring(0, at)] = line.Substring(at + 1).Replace("\\n", "\n");
			}
		}

		public string GetTextValue(string key) => texts.TryGetValue(key, out var text) ? text : null;
	}
}
