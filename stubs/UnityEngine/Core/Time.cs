// Stand-in for the Unity engine: Time (scaled and unscaled clocks, advanced by Engine.Frame).
namespace UnityEngine
{
	public static class Time
	{
		internal static float deltaTime_;
		internal static bool inFixed;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : deltaTime_; } }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			timeScale = 1f; fixedDeltaTime = 0.02f;
			deltaTime_ = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			inFixed = false;
		}
	}
}
