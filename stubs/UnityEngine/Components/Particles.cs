// Stand-in for the Unity engine: ParticleSystem and the legacy ParticleEmitter (state only, no particles).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public float time;

		public void Play() { isPlaying = true; }

		// Advances the system's clock by t (from 0 when restart), and its children's too when withChildren.
		public void Simulate(float t, bool withChildren, bool restart)
		{
			time = (restart ? 0f : time) + t;
			if (withChildren)
				foreach (var child in GetComponentsInChildren<ParticleSystem>())
					if (child != this) child.Simulate(t, false, restart);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
