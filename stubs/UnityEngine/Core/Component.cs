// Stand-in for the Unity engine: Component (its GameObject, lookups, messages and lifecycle state).
namespace UnityEngine
{
	public class Component : Object
	{
		internal bool awoken_, live_, started_;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		internal virtual bool on_ { get { return true; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }

		// Awake once, then OnEnable when enabled, if the object is active in the hierarchy.
		internal void Wake()
		{
			if (destroyed_ || !gameObject.activeInHierarchy) return;
			if (!awoken_) { awoken_ = true; Engine.Send(this, "Awake"); }
			if (on_ && !live_ && !destroyed_ && gameObject.activeInHierarchy) { live_ = true; Engine.Send(this, "OnEnable"); }
		}

		internal void Sleep()
		{
			if (live_) { live_ = false; Engine.Send(this, "OnDisable"); }
			if (this is MonoBehaviour m) m.StopAllCoroutines();
		}

		internal void Kill()
		{
			if (destroyed_) return;
			Sleep();
			if (awoken_) Engine.Send(this, "OnDestroy");
			destroyed_ = true;
			gameObject.components.Remove(this);
			Engine.Forget(this);
		}
	}
}
