// Stand-in for the Unity engine: GameObject (components, activity, tags, SendMessage, lookups) and SendMessageOptions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, keep;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return activeSelf_ && !destroyed_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (value == activeSelf_) return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (was != activeInHierarchy) Activate(!was);
		}

		// Delivers Awake/OnEnable (on) or OnDisable (off) through this object and its active children.
		internal void Activate(bool on)
		{
			foreach (var c in components.ToArray())
				if (on) c.Wake(); else c.Sleep();
			foreach (var t in transform.children.ToArray())
				if (t.gameObject.activeSelf_) t.gameObject.Activate(on);
		}

		internal void Kill()
		{
			if (destroyed_) return;
			if (activeInHierarchy) Activate(false);
			foreach (var t in transform.children.ToArray()) t.gameObject.Kill();
			foreach (var c in components.ToArray()) c.Kill();
			destroyed_ = true;
			Engine.objects.Remove(this);
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (var a in type.GetCustomAttributes(true).Where(a => a.GetType().Name == "RequireComponent"))
				foreach (var f in a.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.GetValue(a) is Type need && GetComponent(need) == null) AddComponent(need);
			var c = (Component)Activator.CreateInstance(type, true);
			Serialized(c, 0);
			c.gameObject = this;
			if (c is Transform t)
			{
				if (type == transform.GetType()) return transform;
				t.Take(transform);
				components[0] = transform = t;
			}
			else components.Add(c);
			c.Wake();
			return c;
		}

		// As Unity's serializer does, a null serialized field (public or [SerializeField]) of a new component gets its
		// empty value: "" for a string, an empty array or list, a new instance of a [Serializable] class.
		static void Serialized(object o, int depth)
		{
			for (var t = o.GetType(); t != null && depth < 7; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(o) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && !ft.IsGenericType && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
						&& (ft.Namespace == null || !ft.Namespace.StartsWith("System")) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object v = Activator.CreateInstance(ft);
						Serialized(v, depth + 1);
						f.SetValue(o, v);
					}
				}
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// Only active objects are searched unless includeInactive, as in Unity.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!activeInHierarchy && !includeInactive) return;
			list.AddRange(components.OfType<T>());
			foreach (var t in transform.children) t.gameObject.Collect(list, includeInactive);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			// Components still receive the message here when the object is inactive, whereas Unity
			// sends no messages to inactive objects.
			foreach (var c in components.ToArray())
				if (!c.destroyed_) received |= Engine.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A name containing '/' is compared as a whole name here, whereas Unity's GameObject.Find
		/// treats it as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// Any tag string is accepted here: a tag that no object carries gives an empty array, and
		/// null from FindGameObjectWithTag. Unity throws for a tag that is not defined in the
		/// project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}
}
