/*
 * On Awake, logs the system language and switches the localization manager to the device culture
 * when it is supported; otherwise the current language stays unchanged.
 */
using UnityEngine;
using SmartLocalization;

public class AutoLanguageSelector : MonoBehaviour
{
	void Awake ()
	{
		UpdateCurrentLanguage ();
	}
	
	public static void UpdateCurrentLanguage ()
	{
		LanguageManager languageManager = LanguageManager.Instance;
		print ("SmartLocalization. Current language is " + languageManager.GetSystemLanguageEnglishName());

		// A null result means the device culture is not supported, so no language change is made.
		SmartCultureInfo deviceCultureInfo = languageManager.GetDeviceCultureIfSupported ();
		if (deviceCultureInfo != null) {
			languageManager.ChangeLanguage(deviceCultureInfo);
			print("SmartLocalization. Language updated");
		}
	}
}
