// Stand-in for Unity Ads (UnityEngine.Advertisements): once initialized an ad is always ready, and Show reports it at once as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool UnityDeveloperInternalTestMode;
		public static bool isInitialized { get; private set; }
		public static bool isSupported { get { return true; } }

		static Advertisement()
		{
			Engine.onReset += () => isInitialized = false;
		}

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Advertisement: ad " + zoneId + " shown to the end");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
