// Stand-in for the Unity engine: Random (a System.Random that InitState reseeds, so runs repeat).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
		// Integer range excludes max (Unity: with max < min the range is (max, min]); value and the float range include both ends.
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : max < min ? rng.Next(max + 1, min + 1) : min;
		public static float Range(float min, float max) => min + (max - min) * value;
	}
}
