// Stand-in for the SmartLocalization plugin: LanguageManager, reading KEY=value lines from Resources/Localization/Language.<code>.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		static LanguageManager()
		{
			Engine.onReset += () => instance = null;
		}

		public static LanguageManager Instance {
			get {
				if (instance == null) {
					instance = new LanguageManager();
					instance.ChangeLanguage(new SmartCultureInfo("en", "English"));
				}
				return instance;
			}
		}

		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		public string GetTextValue(string key)
		{
			string value;
			return texts.TryGetValue(key, out value) ? value : null;
		}

		public string GetSystemLanguageEnglishName()
		{
			return CultureInfo.CurrentUICulture.EnglishName;
		}

		// The device culture when a language file exists for it, else null.
		public SmartCultureInfo GetDeviceCultureIfSupported()
		{
			var culture = CultureInfo.CurrentUICulture;
			var info = new SmartCultureInfo(culture.TwoLetterISOLanguageName, culture.EnglishName);
			return Load(info) != null ? info : null;
		}

		public void ChangeLanguage(SmartCultureInfo culture)
		{
			var file = Load(culture);
			if (file == null) {
				Debug.LogError("SmartLocalization: no language file for " + culture.languageCode);
				return;
			}
			texts.Clear();
			foreach (var line in file.text.Split('\n')) {
				int i = line.IndexOf('=');
				if (i > 0) {
					texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).TrimEnd('\r');
				}
			}
			CurrentlyLoadedCulture = culture;
		}

		static TextAsset Load(SmartCultureInfo culture)
		{
			return Resources.Load<TextAsset>("Localization/Language." + culture.languageCode);
		}
	}

	public class SmartCultureInfo
	{
		public string languageCode;
		public string englishName;

		public SmartCultureInfo(string languageCode, string englishName)
		{
			this.languageCode = languageCode;
			this.englishName = englishName;
		}
	}
}
