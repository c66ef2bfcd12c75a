// Stand-in for the AdColony SDK: a configured zone's video ad shows at once and reports on the next engine frame, through OnVideoFinished, that it was watched to the end (none when a test sets noFill).
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool adShown);
	public static event VideoFinishedDelegate OnVideoFinished;
	static readonly List<string> zones = new List<string>();
	// Test only: no video to fill.
	public static bool noFill;

	static AdColony()
	{
		Engine.onReset += () => { zones.Clear(); OnVideoFinished = null; noFill = false; };
	}

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		zones.AddRange(zoneIds);
	}

	public static bool ShowVideoAd(string zoneId)
	{
		if (noFill || !zones.Contains(zoneId)) {
			return false;
		}
		Debug.Log("AdColony: video " + zoneId + " shown to the end");
		Engine.Later(() => { if (OnVideoFinished != null) OnVideoFinished(true); });
		return true;
	}
}
