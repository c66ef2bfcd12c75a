// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): design and progression events are printed, the last one kept.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static string lastEvent;

		static GameAnalytics()
		{
			Engine.onReset += () => lastEvent = null;
		}

		public static void NewDesignEvent(string eventName)
		{
			Log("design " + eventName);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Log("design " + eventName + " = " + eventValue);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02)
		{
			Log("progression " + status + " " + progression01 + ":" + progression02);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03)
		{
			Log("progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Log("progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
		}

		/// <summary>
		/// Events are only printed here; the real GameAnalytics SDK queues them and sends them to
		/// its servers.
		/// </summary>
		static void Log(string text)
		{
			lastEvent = text;
			Debug.Log("GameAnalytics: " + text);
		}
	}
}
