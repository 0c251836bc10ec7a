// Stand-in for UnityEngine.GameObject: components, activation (Unity 4 `active` too), Find, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfFlag = true;
		[NonSerialized] internal bool isTemplate;      // a Resources template: kept out of the scene
		[NonSerialized] internal bool fromPlaceholder; // GetComponent adds a filled component when missing
		[NonSerialized] internal bool wasActive;       // activeInHierarchy as last processed
		[NonSerialized] internal bool everActive;      // active in the hierarchy at some point (its components had Awake)
		[NonSerialized] Transform trans;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			trans = new Transform();
			trans.gameObjectRef = this;
			components.Add(trans);
			if (register) Engine.Register(this);
			wasActive = activeInHierarchy;
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isTemplate || !activeSelfFlag) return false;
				Transform p = trans.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Engine.RefreshActivation(this);
		}

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType);
			Attach(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: no type " + className); return null; }
			return AddComponent(t);
		}
		internal void Attach(Component c)
		{
			c.gameObjectRef = this;
			components.Add(c);
			if (activeInHierarchy) Engine.Activate(c);
		}

		internal Component Find(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(Type type)
		{
			Component c = Find(type);
			// A bare object (only its Transform) stands for art of its own, like a prefab: filled from the top.
			if (c == null && fromPlaceholder && !destroyed && !type.IsAbstract && Placeholders.CanAdd(type)) c = Placeholders.AddMissing(this, type, components.Count == 1 ? 0 : 1);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = Engine.FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		/// <summary>
		/// Both overloads drop the options argument and do not pass it on, whereas in Unity
		/// RequireReceiver logs an error when no component has the method.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true); }

		// Finds an active object by name, or by path "root/child/...".
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.Scene())
			{
				if (!go.activeInHierarchy) continue;
				if (parts.Length == 1) { if (go.name == name) return go; continue; }
				if (go.name != parts[0] || (name.StartsWith("/") && go.transform.parent != null)) continue;
				Transform t = go.transform.Lookup(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}
}
