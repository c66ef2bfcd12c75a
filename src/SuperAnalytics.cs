using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of components that report to analytics. An event goes to Google Analytics (category is the
/// scene, label the object name plus the label), GameAnalytics as "scene:action:label", Amplitude
/// with the object parameters and Flurry with the string ones.
/// </summary>
public class SuperAnalytics : MonoBehaviour
{
	public const string ON_SHOW = "OnShow";
	public const string ON_KEY = "OnKey";
	public const string ON_TRIGGER = "OnTrigger";
	public const string ON_CHECKPOINT = "OnCheckPoint";
	public const string ON_RESPAWN = "OnRespawn";
	public const string USER = "User";

	public static string Version {
		get { return Application.version; }
	}

	/// <summary>
	/// The scene this object woke in, kept so exit events still name it while the next one loads.
	/// </summary>
	public string SceneName { get; private set; }

	protected virtual void Awake ()
	{
		SceneName = Application.loadedLevelName;
	}

	protected virtual void Start ()
	{
	}

	public void AnalyticsLogEvent (string action, string label = null, long value = 0)
	{
		AnalyticsLogEvent (gameObject, action, label, value);
	}

	public static void AnalyticsLogEvent (GameObject gameObject, string action, string label = null, long value = 0, Dictionary<string, object> parameters = null, Dictionary<string, string> stringParameters = null)
	{
		string category = Application.loadedLevelName;
		string fullLabel = gameObject.name + (string.IsNullOrEmpty (label) ? string.Empty : ":" + label);
		string eventName = category + ":" + action + ":" + fullLabel;

		// AnalyticsScene creates the tracker, so scenes without one skip Google Analytics.
		if (GoogleAnalyticsV3.instance != null) {
			GoogleAnalyticsV3.instance.LogEvent (category, action, fullLabel, value);
		}
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent (eventName, value);
		Amplitude.Instance.logEvent (eventName, parameters);
		Analytics.Flurry.Instance.LogEvent (eventName, stringParameters);
	}

	public static void AnalyticsLogError (GameObject gameObject, string message)
	{
		gameObject.LogError (message);
		AnalyticsLogEvent (gameObject, "Error", message);
	}
}
