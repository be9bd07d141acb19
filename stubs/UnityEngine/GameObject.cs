// Stand-in of the Unity engine: GameObject, a holder of components in a Transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, asset;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed || asset) return false;
				Transform p = transform.parentT;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActiveChanged(this, was);
		}
		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.type) == null) AddComponent(rc.type == typeof(Collider) ? typeof(BoxCollider) : rc.type);
			if (t == typeof(RectTransform))
			{
				if (transform is RectTransform rt0) return rt0;
				Transform old = transform;
				var rt = new RectTransform { gameObject = this };
				rt.TakeOver(old);
				components[0] = rt;
				old.destroyed = true;
				return rt;
			}
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour mb) Engine.Wake(mb);
			return c;
		}

		public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
		internal Component GetComponent(Type t)
		{
			foreach (Component c in components)
				if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		internal T[] GetComponents<T>() where T : class
		{
			var r = new List<T>();
			foreach (Component c in components) if (c is T x && !c.destroyed) r.Add(x);
			return r.ToArray();
		}
		public T GetComponentInChildren<T>() where T : class => GetComponentInChildren(typeof(T)) as T;
		internal Component GetComponentInChildren(Type t)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(t);
			if (c != null) return c;
			foreach (Transform ch in transform.children)
				if ((c = ch.gameObject.GetComponentInChildren(t)) != null) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			var r = new List<T>();
			Collect(r, includeInactive);
			return r.ToArray();
		}
		void Collect<T>(List<T> r, bool inactive) where T : class
		{
			if (!inactive && !activeInHierarchy) return;
			r.AddRange(GetComponents<T>());
			foreach (Transform ch in transform.children) ch.gameObject.Collect(r, inactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
					found |= Engine.Call(mb, methodName, value, value != null);
			if (!found)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}
}
