// Stand-in for the Flurry Analytics SDK (Analytics.Flurry, FlurryAndroid, FlurryIOS): events are printed, the last one kept.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
	public class Flurry
	{
		static Flurry instance;
		public string lastEvent;

		static Flurry()
		{
			Engine.onReset += () => instance = null;
		}

		public static Flurry Instance {
			get { return instance ?? (instance = new Flurry()); }
		}

		public void LogAppVersion(string version)
		{
			Debug.Log("Flurry: app version " + version);
		}

		public void StartSession(string apiKeyIOS, string apiKeyAndroid)
		{
			Debug.Log("Flurry: session started");
		}

		public void LogEvent(string eventName)
		{
			LogEvent(eventName, null);
		}

		/// <summary>
		/// Only printed here; the real Flurry SDK records the event and uploads it to Flurry.
		/// </summary>
		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			lastEvent = eventName;
			var text = eventName;
			if (parameters != null) {
				foreach (var pair in parameters) text += " " + pair.Key + "=" + pair.Value;
			}
			Debug.Log("Flurry: " + text);
		}

		public void BeginLogEvent(string eventName)
		{
			Debug.Log("Flurry: begin " + eventName);
		}

		public void EndLogEvent(string eventName)
		{
			Debug.Log("Flurry: end " + eventName);
		}
	}

	public static class FlurryAndroid
	{
		public static void SetLogEnabled(bool enabled) { }
		public static void SetContinueSessionMillis(long milliseconds) { }
	}

	public static class FlurryIOS
	{
		public static void SetDebugLogEnabled(bool enabled) { }
		public static void SetSessionContinueSeconds(int seconds) { }
	}
}
