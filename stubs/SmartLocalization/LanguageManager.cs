// Replacement for the SmartLocalization plug-in: one UTF-8 file a language, Resources/Localization/<code>.txt
// next to the built program, with Key=Value lines. An unknown language code keeps the current language.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;
		public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }

		Dictionary<string, string> texts = new Dictionary<string, string>();
		public string language = "";

		public void ChangeLanguage(string code)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", code + ".txt");
			if (string.IsNullOrEmpty(code) || !File.Exists(file)) return;
			Dictionary<string, string> loaded = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(file))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) loaded[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
			texts = loaded;
			language = code;
		}

		public string GetTextValue(string key)
		{
			string value;
			return texts.TryGetValue(key, out value) ? value : null;
		}
	}
}
