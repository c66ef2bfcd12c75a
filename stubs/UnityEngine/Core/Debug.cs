// Stand-in for the Unity engine: Debug (console log raising Application.logMessageReceived) and LogType.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static void Log(object message) { Write(message, "", LogType.Log); }
		public static void LogError(object message) { Write(message, "", LogType.Error); }
		public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }
		/// <summary>
		/// Draws nothing in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }

		static void Write(object message, string stackTrace, LogType type)
		{
			var text = message == null ? "Null" : message.ToString();
			Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text + (stackTrace == "" ? "" : "\n" + stackTrace));
			Application.Log(text, stackTrace, type);
		}
	}
}
