// Stand-in for the Unity engine: Physics2D (the global 2D gravity, back to its default on Engine.Reset).
namespace UnityEngine
{
	public static class Physics2D
	{
		static readonly Vector2 defaultGravity = new Vector2(0f, -9.81f);
		public static Vector2 gravity = defaultGravity;

		static Physics2D() { Engine.onReset += () => gravity = defaultGravity; }
	}
}
