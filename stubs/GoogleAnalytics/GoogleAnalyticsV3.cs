// Stand-in for the Google Analytics V3 plugin: the tracker component (instance set when it wakes); screens and events are printed, the last one kept.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static GoogleAnalyticsV3 instance;

	public string productName;
	public string androidTrackingCode;
	public string IOSTrackingCode;
	public string otherTrackingCode;
	public long sessionTimeout;
	public string bundleIdentifier;
	public string bundleVersion;
	public string lastEvent;

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		lastEvent = title;
		print("GoogleAnalyticsV3: screen " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		lastEvent = eventCategory + ":" + eventAction + ":" + eventLabel + ":" + value;
		print("GoogleAnalyticsV3: event " + lastEvent);
	}
}
