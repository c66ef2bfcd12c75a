// Stand-in for the Unity engine: Object (name, null-on-destroy, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		internal bool destroyed_;
		string _name = "";

		public string name
		{
			get { return this is Component c ? c.gameObject.name : _name; }
			set { if (this is Component c) c.gameObject.name = value; else _name = value; }
		}

		static bool Dead(Object o) { return o is null || o.destroyed_; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static T Instantiate<T>(T original) where T : Object
		{
			return Clone(original, null, default(Quaternion));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Clone(original, position, rotation);
		}

		// Clones the whole hierarchy inactive, copies every component's fields (remapping references into the
		// copy), then places and activates the clone so its Awake/OnEnable run.
		static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
		{
			// Only a GameObject or a Component can be cloned here, since any other Object, such as
			// a ScriptableObject, fails this cast. Unity can instantiate those too.
			var src = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copy = CloneTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform && from.GetType() == typeof(Transform))) CopyFields(from, (Component)pair.Value, map);
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
			copy.activeSelf_ = src.activeSelf;
			if (copy.activeInHierarchy) copy.Activate(true);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name);
			g.activeSelf_ = false;
			g.tag = src.tag;
			map[src] = g;
			foreach (var c in src.components)
			{
				Component n;
				if (c is Transform t)
				{
					n = t.GetType() == typeof(Transform) ? g.transform : g.AddComponent(t.GetType());
					var nt = (Transform)n;
					nt.localPosition = t.localPosition; nt.localRotation = t.localRotation; nt.localScale = t.localScale;
				}
				else
				{
					n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = g;
					g.components.Add(n);
				}
				map[c] = n;
			}
			foreach (var child in src.transform.children)
			{
				var cg = CloneTree(child.gameObject, map);
				cg.transform.SetParent(g.transform, false);
				cg.activeSelf_ = child.gameObject.activeSelf;
			}
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled_ = b.enabled_;
			// Every instance field is copied here, private and non-serialized ones included,
			// whereas Unity's Instantiate carries over only serialized fields.
			for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
			if (v is Array a && a.Rank == 1)
			{
				a = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) n.Add(Remap(e, map));
				return n;
			}
			// An instance of a [Serializable] class held in a field ends up shared by the original
			// and the clone here, whereas Unity gives the clone its own copy.
			return v;
		}

		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroys.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject g) g.Kill();
			else if (obj is Component c && !(c is Transform)) c.Kill();
			else if (obj is not null) obj.destroyed_ = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var g = target is Component c ? c.gameObject : target as GameObject;
			if (g) g.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var g in Engine.objects)
				if (g.activeInHierarchy)
				{
					if (type.IsInstanceOfType(g)) list.Add(g);
					list.AddRange(g.components.Where(c => type.IsInstanceOfType(c)));
				}
			return list.ToArray();
		}
	}
}
