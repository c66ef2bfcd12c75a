// Stand-in for the Unity engine: Animator and legacy Animation (they keep what scripts set; nothing is animated).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// Triggers set and not reset, and the floats set, for tests to read.
		public HashSet<string> triggers = new HashSet<string>();
		public Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
	}

	public struct AnimatorStateInfo
	{
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float time;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		// As the inspector's clip list would: a test adds the clips the object has.
		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
		}

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		// Plays the named clip from its start and stops the others; false when there is no such clip.
		public bool Play(string animation)
		{
			var state = this[animation];
			if (state == null) return false;
			foreach (var s in states) s.enabled = s == state;
			state.time = 0f;
			return true;
		}

		// Applies the current pose; there is no pose to apply here.
		public void Sample() { }
	}
}
