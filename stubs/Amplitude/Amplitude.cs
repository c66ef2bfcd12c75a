// Stand-in for the Amplitude SDK: events are printed, the last one kept.
using System.Collections.Generic;
using UnityEngine;

public class Amplitude
{
	static Amplitude instance;
	public bool logging;
	public string lastEvent;

	static Amplitude()
	{
		Engine.onReset += () => instance = null;
	}

	public static Amplitude Instance {
		get { return instance ?? (instance = new Amplitude()); }
	}

	public void init(string apiKey)
	{
		Debug.Log("Amplitude: init " + apiKey);
	}

	public void trackSessionEvents(bool enabled)
	{
	}

	public void startSession()
	{
		Debug.Log("Amplitude: session started");
	}

	public void logEvent(string eventName)
	{
		logEvent(eventName, null);
	}

	/// <summary>
	/// Only printed here; the real SDK uploads events to Amplitude's servers.
	/// </summary>
	public void logEvent(string eventName, IDictionary<string, object> properties)
	{
		lastEvent = eventName;
		var text = eventName;
		if (properties != null) {
			foreach (var pair in properties) text += " " + pair.Key + "=" + pair.Value;
		}
		Debug.Log("Amplitude: " + text);
	}
}
