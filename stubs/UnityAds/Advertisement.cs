// Stand-in for Unity Ads (UnityEngine.Advertisements): once initialized an ad is ready and Show reports it on the next engine frame as watched to the end, unless a test sets noFill or result.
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
		// Test only: no ad to fill (IsReady false), and the result Show reports.
		public static bool noFill;
		public static ShowResult result = ShowResult.Finished;

		static Advertisement()
		{
			Engine.onReset += () => { isInitialized = noFill = false; result = ShowResult.Finished; };
		}

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady(string placementId = null)
		{
			return isInitialized && !noFill;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Advertisement: ad " + zoneId + " shown: " + result);
			var shown = result;
			if (options != null && options.resultCallback != null) Engine.Later(() => options.resultCallback(shown));
		}
	}
}
