// Stand-in for the Unity engine: AudioSource (keeps volume, pitch and whether Play was called; no sound).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume = 1f, pitch = 1f;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}
}
