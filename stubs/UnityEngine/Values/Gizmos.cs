// Stand-in for the Unity engine: Gizmos (editor drawing; nothing is drawn, the color is kept).
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
