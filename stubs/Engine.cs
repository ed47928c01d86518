// A plain stand-in of the Unity engine's player loop, written from this project's scripts: not
// Unity's code. The host (example/, tests/) builds a scene in code and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The frame loop. A frame: Start for behaviours not yet started, Update, coroutines,
	/// Invoke and delayed Destroy, agent and rigidbody movement; then the frame's input is
	/// cleared and destroyed objects leave the hierarchy.</summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60;
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		static readonly List<(double at, Action action)> timers = new List<(double, Action)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static double now;
		internal static int frameCount;

		public static void Frame ()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			now += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.started && b.Live) {
					b.started = true;
					b.Call ("Start", null);
				}
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && b.Live)
					b.Call ("Update", null);
			foreach (Coroutine routine in routines.ToArray ())
				if (!routine.done && routine.frame < frameCount && now >= routine.resumeAt - 1e-6)
					routine.Step ();
			routines.RemoveAll (r => r.done);
			foreach (var timer in timers.FindAll (t => now >= t.at - 1e-6)) {
				timers.Remove (timer);
				timer.action ();
			}
			foreach (GameObject go in Scene ())
				if (go.activeInHierarchy) {
					go.GetComponent<AI.NavMeshAgent> ()?.Move ();
					if (go.GetComponent<Rigidbody> () is Rigidbody body)
						go.transform.position += body.velocity * Time.deltaTime;
				}
			Input.buttonDown = false;
			foreach (GameObject go in objects.FindAll (o => o.destroyed))
				go.transform.parent?.children.Remove (go.transform);
			objects.RemoveAll (o => o.destroyed);
		}

		/// <summary>Unloads the scene: every object is destroyed, and time, input and the level
		/// request start anew. Statics of the scripts are kept, as in Unity.</summary>
		public static void Clear ()
		{
			foreach (GameObject go in objects.ToArray ())
				go.DestroyTree ();
			objects.Clear ();
			routines.Clear ();
			timers.Clear ();
			now = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.buttonDown = false;
			Application.levelToLoad = -1;
		}

		/// <summary>Takes an object out of the scene to serve as a prefab for Instantiate.</summary>
		public static GameObject Prefab (GameObject go)
		{
			go.Leave ();
			return go;
		}

		internal static List<GameObject> Scene ()
		{
			return objects.FindAll (o => !o.destroyed);
		}

		static List<MonoBehaviour> Behaviours ()
		{
			var all = new List<MonoBehaviour> ();
			foreach (GameObject go in Scene ())
				all.AddRange (go.GetComponents<MonoBehaviour> ());
			return all;
		}

		internal static void After (float seconds, Action action)
		{
			timers.Add ((now + seconds, action));
		}

		/// <summary>A method of that name, whatever its access, on the type or a base type.</summary>
		internal static MethodInfo Method (Type type, string name)
		{
			if (!methods.TryGetValue ((type, name), out MethodInfo found)) {
				for (Type t = type; found == null && t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods (Members | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters ().Length <= 1) {
							found = m;
							break;
						}
				methods [(type, name)] = found;
			}
			return found;
		}

		/// <summary>As in Unity, an exception in a script is logged and the loop goes on.</summary>
		internal static void Guard (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				Debug.LogError ((e is TargetInvocationException t ? t.InnerException : e).ToString ());
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

		internal override Component Copy ()
		{
			var copy = (MonoBehaviour)base.Copy ();
			copy.started = false;
			return copy;
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}

		internal void Call (string methodName, object value)
		{
			MethodInfo m = Engine.Method (GetType (), methodName);
			if (m == null)
				return;
			Engine.Guard (() => {
				object result = m.Invoke (this, m.GetParameters ().Length == 1 ? new [] { value } : null);
				if (result is IEnumerator routine)
					StartCoroutine (routine, methodName);
			});
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return StartCoroutine (routine, null);
		}

		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			MethodInfo m = Engine.Method (GetType (), methodName);
			return StartCoroutine ((IEnumerator)m.Invoke (this, m.GetParameters ().Length == 1 ? new [] { value } : null), methodName);
		}

		Coroutine StartCoroutine (IEnumerator routine, string methodName)
		{
			var c = new Coroutine { owner = this, name = methodName, body = routine };
			Engine.routines.Add (c);
			c.Step ();
			return c;
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in Engine.routines)
				if (ReferenceEquals (c.owner, this) && c.name == methodName)
					c.done = true;
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in Engine.routines)
				if (ReferenceEquals (c.owner, this))
					c.done = true;
		}

		/// <summary>Calls the method of that name after that many seconds of scaled time.</summary>
		public void Invoke (string methodName, float time)
		{
			Engine.After (time, () => {
				if (this)
					Call (methodName, null);
			});
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator body;
		internal bool done;
		internal int frame;
		internal double resumeAt;

		/// <summary>Runs to the next yield: WaitForSeconds waits in scaled time, anything else
		/// until the next frame.</summary>
		internal void Step ()
		{
			bool more = false;
			Engine.Guard (() => more = body.MoveNext ());
			if (!more)
				done = true;
			frame = Engine.frameCount;
			resumeAt = Engine.now + (body.Current is WaitForSeconds w ? w.seconds : 0);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static bool buttonDown;

		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && buttonDown;
		}

		/// <summary>The host's tap: the left button goes down at that screen point for the next frame.</summary>
		public static void Tap (Vector3 screenPoint)
		{
			mousePosition = screenPoint;
			buttonDown = true;
		}
	}

	public static class Application
	{
		/// <summary>Set by the host when it loads a scene.</summary>
		public static int loadedLevel;

		/// <summary>The level a script asked for, -1 for none: the host loads it.</summary>
		public static int levelToLoad = -1;

		public static void LoadLevel (int index)
		{
			levelToLoad = index;
		}
	}

	public static class Debug
	{
		/// <summary>Where the log goes; nowhere unless the host sets it.</summary>
		public static Action<string> output;

		public static void Log (object message)
		{
			output?.Invoke (message?.ToString ());
		}

		/// <summary>Errors always reach the standard error stream.</summary>
		public static void LogError (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	public static class Physics
	{
		/// <summary>The nearest active, enabled box collider that the ray enters.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject go in Engine.Scene ())
				if (go.activeInHierarchy && go.GetComponent<BoxCollider> () is BoxCollider box && box.enabled) {
					float t = Enter (ray, go.transform.position + box.center, box.size / 2);
					if (t > 0 && t < hitInfo.distance)
						hitInfo = new RaycastHit { collider = box, distance = t, point = ray.origin + ray.direction * t };
				}
			return hitInfo.collider != null;
		}

		/// <summary>How far along the ray it enters the box; 0 or less when it starts inside or misses.</summary>
		static float Enter (Ray ray, Vector3 center, Vector3 half)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { center.x - half.x, center.y - half.y, center.z - half.z }, hi = { center.x + half.x, center.y + half.y, center.z + half.z };
			for (int i = 0; i < 3; i++) {
				if (d [i] == 0) {
					if (o [i] < lo [i] || o [i] > hi [i])
						return -1;
					continue;
				}
				float a = (lo [i] - o [i]) / d [i], b = (hi [i] - o [i]) / d [i];
				near = Math.Max (near, Math.Min (a, b));
				far = Math.Min (far, Math.Max (a, b));
			}
			return near <= far ? near : -1;
		}
	}
}
