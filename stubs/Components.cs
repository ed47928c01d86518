// A plain stand-in of Unity's built-in components, written from this project's scripts: not
// Unity's code. They keep state and render nothing; there is no physics solver, so the host
// delivers contacts with the Collision and ControllerColliderHit objects it builds.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		string state = "";
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		/// <summary>Which states carry which tag: data the scene gives, as a controller asset would.</summary>
		public Dictionary<string, string> tags = new Dictionary<string, string> ();

		internal override Component Copy ()
		{
			var copy = (Animator)base.Copy ();
			copy.bools = new Dictionary<string, bool> (bools);
			return copy;
		}

		public void Play (string stateName)
		{
			state = stateName;
		}

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out bool value) && value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo (state, tags.TryGetValue (state, out string tag) ? tag : "");
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string name, tag;

		internal AnimatorStateInfo (string name, string tag)
		{
			this.name = name;
			this.tag = tag;
		}

		public bool IsName (string name) => this.name == name;
		public bool IsTag (string tag) => this.tag == tag;
	}

	/// <summary>The legacy animation component: Play and CrossFade set the current clip.</summary>
	public class Animation : Behaviour
	{
		string clip = "";

		public void Play (string animation) => clip = animation;
		public void CrossFade (string animation) => clip = animation;
		public bool IsPlaying (string name) => clip == name;
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		/// <summary>Every clip this source played, in order.</summary>
		public List<AudioClip> played = new List<AudioClip> ();

		internal override Component Copy ()
		{
			var copy = (AudioSource)base.Copy ();
			copy.played = new List<AudioClip> ();
			return copy;
		}

		public void PlayOneShot (AudioClip clip) => played.Add (clip);

		public void Play () => played.Add (clip);

		/// <summary>Nothing sounds here, so there is nothing to stop.</summary>
		public void Stop ()
		{
		}
	}

	public class Material : Object
	{
		public Material (string name)
		{
			this.name = name;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];

		internal override Component Copy ()
		{
			var copy = (LineRenderer)base.Copy ();
			copy.positions = (Vector3[])positions.Clone ();
			return copy;
		}

		public void SetPosition (int index, Vector3 position) => positions [index] = position;
		public Vector3 GetPosition (int index) => positions [index];
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box around the object's position: what Physics.Raycast hits.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
	}

	/// <summary>Forces change the velocity of a body of mass 1, as one 0.02 s physics step would;
	/// the loop moves the body by it. There is no gravity and nothing to collide with.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce (Vector3 force)
		{
			velocity += force * 0.02f;
		}

		/// <summary>Pushes away from the explosion, less with distance, nothing past the radius;
		/// from its own centre the push is upward.</summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			if (away.magnitude > explosionRadius)
				return;
			Vector3 direction = away.magnitude > 0 ? away.normalized : Vector3.up;
			AddForce (direction * explosionForce * (1 - away.magnitude / explosionRadius));
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera"))
					if (go.GetComponent<Camera> () is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		/// <summary>A ray along the camera's forward from its position moved by the screen point,
		/// one unit a pixel.</summary>
		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray (transform.position + transform.right * position.x + transform.up * position.y, transform.forward);
		}
	}

	public class Collision
	{
		public Collider collider;

		public Collision (Collider collider)
		{
			this.collider = collider;
		}

		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class ControllerColliderHit
	{
		public Collider collider;

		public ControllerColliderHit (Collider collider)
		{
			this.collider = collider;
		}

		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.AI
{
	/// <summary>Walks its object straight toward the destination, facing it, until it is within
	/// stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float stoppingDistance;
		public float speed = 3.5f;
		public Vector3 destination;
		bool hasPath;

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		internal void Move ()
		{
			if (!enabled || !hasPath || Vector3.Distance (transform.position, destination) <= stoppingDistance)
				return;
			transform.LookAt (new Vector3 (destination.x, transform.position.y, destination.z));
			transform.position = Vector3.MoveTowards (transform.position, destination, speed * Time.deltaTime);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>No member is called: it only gives the namespace that scripts import.</summary>
	static class SceneManager
	{
	}
}
