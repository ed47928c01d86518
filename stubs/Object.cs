// A plain stand-in of the Unity engine (UnityEngine), written from this project's scripts:
// objects, components, the hierarchy, messages and Instantiate. It is not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null and converts to false.
		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			if (!a || !b)
				return !a && !b;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public override string ToString ()
		{
			// This returns only the name. Unity's Object.ToString appends the type in brackets.
			return name;
		}

		/// <summary>Clones the object with its children and components; references that point
		/// inside the cloned hierarchy point at the clone's own parts.</summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (!source)
				throw new ArgumentException ("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object> ();
			GameObject clone = source.CloneTree (map);
			foreach (Object part in map.Values)
				(part as Component)?.Remap (map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.Enter ();
			return (T)map [original];
		}

		/// <summary>
		/// An object is marked destroyed at once, so it compares equal to null straight away. In
		/// Unity it still reads as live until the end of the frame.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f)
		{
			if (t > 0f)
				Engine.After (t, () => Destroy (obj));
			else if (obj is GameObject go)
				go.DestroyTree ();
			else if (obj is Component c && c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				(c as MonoBehaviour)?.StopAllCoroutines ();
			}
		}

		public static T[] FindObjectsOfType<T> () where T : Component
		{
			var found = new List<T> ();
			foreach (GameObject go in Engine.Scene ())
				if (go.activeInHierarchy)
					found.AddRange (go.GetComponents<T> ());
			return found.ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool inScene;
		bool active = true;

		public string tag = "Untagged";

		/// <summary>
		/// The default name is "GameObject". Unity names a new GameObject "New Game Object".
		/// </summary>
		public GameObject (string name = "GameObject")
		{
			this.name = name;
			Attach (new Transform ());
			inScene = true;
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components [0];
		public bool activeSelf => active;
		public bool activeInHierarchy => inScene && !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			// Deactivating an object stops the coroutines of everything under it.
			if (was && !activeInHierarchy)
				foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour> (true))
					b.StopAllCoroutines ();
		}

		public bool CompareTag (string value)
		{
			return tag == value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)Attach (new T ());
		}

		public Component AddComponent (Type componentType)
		{
			return Attach ((Component)Activator.CreateInstance (componentType));
		}

		internal Component Attach (Component c)
		{
			c.go = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		internal List<T> GetComponents<T> () where T : Component
		{
			var found = new List<T> ();
			foreach (Component c in components)
				if (c is T t)
					found.Add (t);
			return found;
		}

		public void GetComponents (Type type, List<Component> results)
		{
			results.Clear ();
			foreach (Component c in components)
				if (type.IsInstanceOfType (c))
					results.Add (c);
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all [0] : null;
		}

		/// <summary>Depth first, this object first; only active objects unless includeInactive.</summary>
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component
		{
			var found = new List<T> ();
			Collect (this, includeInactive, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, bool includeInactive, List<T> found) where T : Component
		{
			if (go.destroyed || !includeInactive && !go.activeInHierarchy)
				return;
			found.AddRange (go.GetComponents<T> ());
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, includeInactive, found);
		}

		public T GetComponentInParent<T> () where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T> () is T found)
					return found;
			return null;
		}

		public static GameObject FindWithTag (string tag)
		{
			GameObject[] all = FindGameObjectsWithTag (tag);
			// An unknown tag gives null here. Unity throws for a tag that is not defined.
			return all.Length > 0 ? all [0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Scene ().FindAll (go => go.activeInHierarchy && go.tag == tag).ToArray ();
		}

		/// <summary>Calls the method of that name, whatever its access, on every MonoBehaviour of
		/// this active object; a method that returns IEnumerator is started as a coroutine.</summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Deliver (methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards (string methodName, object value = null)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				received |= t.gameObject.Deliver (methodName, value);
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		internal bool Deliver (string methodName, object value)
		{
			if (!activeInHierarchy)
				return false;
			bool received = false;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ())
				if (b && Engine.Method (b.GetType (), methodName) != null) {
					received = true;
					b.Call (methodName, value);
				}
			return received;
		}

		internal GameObject CloneTree (Dictionary<Object, Object> map)
		{
			// The clone keeps the source's name. Unity appends "(Clone)".
			var clone = new GameObject (name) { tag = tag, active = active };
			clone.Leave ();
			map [this] = clone;
			map [transform] = clone.transform;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component c in components)
				if (!(c is Transform))
					map [c] = clone.Attach (c.Copy ());
			foreach (Transform child in transform.children)
				child.gameObject.CloneTree (map).transform.SetParent (clone.transform, false);
			return clone;
		}

		/// <summary>Puts this object and everything under it into the scene.</summary>
		internal void Enter ()
		{
			inScene = true;
			Engine.objects.Add (this);
			foreach (Transform child in transform.children)
				child.gameObject.Enter ();
		}

		/// <summary>Takes this object and everything under it out of the scene: a prefab.</summary>
		internal void Leave ()
		{
			inScene = false;
			Engine.objects.Remove (this);
			foreach (Transform child in transform.children)
				child.gameObject.Leave ();
		}

		internal void DestroyTree ()
		{
			if (destroyed)
				return;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ())
				b.StopAllCoroutines ();
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.DestroyTree ();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;

		public override string name { get => go.name; set => go.name = value; }

		public string tag { get => go.tag; set => go.tag = value; }

		public T GetComponent<T> () where T : Component => go.GetComponent<T> ();
		public T GetComponentInChildren<T> () where T : Component => go.GetComponentInChildren<T> ();
		public T[] GetComponentsInChildren<T> () where T : Component => go.GetComponentsInChildren<T> ();
		public T GetComponentInParent<T> () where T : Component => go.GetComponentInParent<T> ();
		public bool CompareTag (string value) => go.CompareTag (value);
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage (methodName, value, options);
		public void SendMessageUpwards (string methodName, object value = null) => go.SendMessageUpwards (methodName, value);

		/// <summary>A copy for Instantiate; components that hold collections renew them.</summary>
		internal virtual Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}

		/// <summary>Points this clone's references into the cloned hierarchy.</summary>
		internal void Remap (Dictionary<Object, Object> map)
		{
			for (Type type = GetType (); type != typeof (Component); type = type.BaseType)
				foreach (var field in type.GetFields (Engine.Members | System.Reflection.BindingFlags.DeclaredOnly)) {
					object value = field.GetValue (this);
					if (value is Object o && map.TryGetValue (o, out Object mapped))
						field.SetValue (this, mapped);
					else if (value is Object[] array) {
						var copy = (Object[])array.Clone ();
						for (int i = 0; i < copy.Length; i++)
							if (copy [i] is Object item && map.TryGetValue (item, out Object m))
								copy [i] = m;
						field.SetValue (this, copy);
					}
				}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}
}
