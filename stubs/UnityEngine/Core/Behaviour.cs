// Stand-in for the Unity engine: Behaviour (enabled, with OnEnable/OnDisable on change).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabled_ = true;
		internal override bool on_ { get { return enabled_; } }

		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ == value) return;
				enabled_ = value;
				if (!awoken_ || !gameObject.activeInHierarchy) return;
				if (value) Wake();
				else if (live_) { live_ = false; Engine.Send(this, "OnDisable"); }
			}
		}

		public bool isActiveAndEnabled { get { return enabled_ && gameObject.activeInHierarchy; } }
	}
}
