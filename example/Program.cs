/*
 * Drives a level from text commands on standard input. Main loads a scene, then hands each line to
 * Run, which either reports a problem or lets Main print Status. Run and Load advance the game
 * through Step, which runs one engine frame and then delivers collision and trigger messages by
 * hand from box overlap tests. The static level, landed, within and inside carry state between
 * steps and are reset together on each Load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part: it loads a scene, runs its frames at 60 a second and turns typed commands into
/// the taps and contacts that a player's device and the physics engine would deliver.
/// </summary>
public static class Program
{
	/// <summary>How far a swinging limb reaches.</summary>
	const float Reach = 2f;
	public static Level level;
	/// <summary>
	/// Missiles that already got their collision message, so each gets only one.
	/// </summary>
	static readonly HashSet<GameObject> landed = new HashSet<GameObject> ();
	/// <summary>
	/// Rigidbody and trigger-box pairs that overlap now. A pair gets OnTriggerEnter when it is
	/// added and is dropped when it stops overlapping, so leaving and coming back fires again.
	/// </summary>
	static readonly HashSet<(Rigidbody, BoxCollider)> within = new HashSet<(Rigidbody, BoxCollider)> ();
	/// <summary>
	/// The trigger the hero last entered with the enter command, so the next enter can send its
	/// exit first.
	/// </summary>
	static Collider inside;

	public static int Main (string[] args)
	{
		// With no arguments it loads level 3 with lvlStart; a non-numeric first argument makes
		// int.Parse throw.
		Load (args.Length > 0 ? int.Parse (args [0]) : 3, args.Length > 1 ? args [1] : "lvlStart");
		Console.WriteLine (Status ());
		// Blank lines are skipped. After each command either its problem or the fresh status is
		// printed, until input ends.
		for (string line; (line = Console.ReadLine ()) != null;)
			if (line.Trim ().Length > 0)
				Console.WriteLine (Run (line.Trim ()) ?? Status ());
		return 0;
	}

	public static void Load (int index, string script)
	{
		level = Level.Load (index, script);
		// The sets refer to objects of the old scene, so they are cleared before the new scene's
		// first frame.
		landed.Clear ();
		within.Clear ();
		inside = null;
		Step ();
	}

	/// <summary>Carries out one command; returns what was wrong with it, or null.</summary>
	public static string Run (string command)
	{
		// Only the first word is split off, so the argument keeps its spaces.
		string[] words = command.Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words [1] : "";
		GameObject hero = level.hero;
		switch (words [0]) {
		case "wait":
			if (!float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
				return "wait takes a number of seconds";
			// Seconds become frames at 60 a second, rounded: 0.5 gives 30 Steps and 1.01 gives 61,
			// while zero or a negative number runs none.
			for (int i = (int)Math.Round (seconds * 60); i > 0; i--)
				Step ();
			return null;
		case "click":
			// Matches by object name and takes the first collider found.
			Collider clicked = Object.FindObjectsOfType<Collider> ().FirstOrDefault (c => c.name == arg);
			if (clicked == null)
				return "nothing named " + arg + " to click";
			Transform eye = Camera.main.transform;
			Vector3 d = clicked.transform.position - eye.position;
			// The tap is the object's offset from the camera along the camera's right and up. With
			// the menu camera at (0, 1, -10) and unturned, story3 at (3, 0, 0) gives (3, -1, 0).
			Input.Tap (new Vector3 (Dot (d, eye.right), Dot (d, eye.up), 0));
			Step ();
			return null;
		case "enter":
		case "touch":
			// Picks the object with that tag nearest the hero; with no hero, as on the menu,
			// nothing is found.
			GameObject thing = hero ? GameObject.FindGameObjectsWithTag (arg).OrderBy (g => Vector3.Distance (g.transform.position, hero.transform.position)).FirstOrDefault () : null;
			if (thing == null || thing.GetComponent<Collider> () == null)
				return "no collider tagged " + arg;
			Collider other = thing.GetComponent<Collider> (), body = hero.GetComponent<CapsuleCollider> ();
			Vector3 away = hero.transform.position - thing.transform.position;
			away.y = 0;
			// enter puts the hero on the object's position, and touch puts the hero one unit out
			// along the level line from the object toward the hero. With the hero at the origin
			// and the object at (3, 0, 4), touch gives (2.4, 0, 3.2). If the hero is straight
			// above the object, forward is used.
			hero.transform.position = words [0] == "enter" ? thing.transform.position : thing.transform.position + (away.magnitude > 0 ? away.normalized : Vector3.forward);
			// Turns the hero to face the object while keeping the hero's own height.
			hero.transform.LookAt (new Vector3 (thing.transform.position.x, hero.transform.position.y, thing.transform.position.z));
			if (words [0] == "touch")
				hero.SendMessage ("OnControllerColliderHit", new ControllerColliderHit (other), SendMessageOptions.DontRequireReceiver);
			else {
				// Exit messages go both ways first, then enter messages go both ways: the hero
				// gets the trigger, and the trigger gets the hero's capsule.
				if (inside) {
					hero.SendMessage ("OnTriggerExit", inside, SendMessageOptions.DontRequireReceiver);
					inside.gameObject.SendMessage ("OnTriggerExit", body, SendMessageOptions.DontRequireReceiver);
				}
				inside = other;
				hero.SendMessage ("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
				thing.SendMessage ("OnTriggerEnter", body, SendMessageOptions.DontRequireReceiver);
			}
			Step ();
			return null;
		default:
			// A button's handler: the tap reaches every active object that has it.
			var receivers = Object.FindObjectsOfType<MonoBehaviour> ().Where (b => Has (b, words [0])).Select (b => b.gameObject).Distinct ().ToList ();
			if (receivers.Count == 0)
				return "no button or command " + words [0];
			// Each limb's sound count is taken before the tap, so a swing shows as the count
			// growing during the following frame.
			GameObject[] limbs = hero ? new [] { level.rightpunch, level.leftpunch, level.rightkick, level.leftkick } : new GameObject[0];
			int[] sounds = limbs.Select (l => l.GetComponent<AudioSource> ().played.Count).ToArray ();
			foreach (GameObject receiver in receivers)
				receiver.SendMessage (words [0]);
			// After the frame, a swinging limb hits every enabled solid collider outside the hero
			// whose position is within 2 units of the limb, measured between transform positions.
			// Each hit is one OnCollisionEnter on the hero.
			Step ();
			// A limb that swung (its sound played) and is armed strikes what is within its reach.
			for (int i = 0; i < limbs.Length; i++)
				if (limbs [i].GetComponent<AudioSource> ().played.Count > sounds [i] && limbs [i].GetComponent<CapsuleCollider> ().enabled)
					foreach (Collider c in Object.FindObjectsOfType<Collider> ())
						if (c.enabled && !c.isTrigger && c.GetComponentInParent<HeroController> () == null && Vector3.Distance (c.transform.position, limbs [i].transform.position) <= Reach)
							hero.SendMessage ("OnCollisionEnter", new Collision (c), SendMessageOptions.DontRequireReceiver);
			return null;
		}
	}

	/// <summary>One frame; then a missile that reached a box collider touches it, a body with a
	/// Rigidbody that came within a trigger box enters it, and a level that a script asked for is
	/// loaded.</summary>
	public static void Step ()
	{
		// The frame comes first, so the messages below react to the positions it has just
		// produced.
		Engine.Frame ();
		BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider> ();
		// A missile has reached a box when its position is within an enabled solid box; it gets
		// one message, for the first such box.
		foreach (destroyOnCollision missile in Object.FindObjectsOfType<destroyOnCollision> ())
			if (!landed.Contains (missile.gameObject))
				foreach (BoxCollider box in boxes)
					if (box.enabled && !box.isTrigger && Within (missile.transform.position, box)) {
						landed.Add (missile.gameObject);
						missile.SendMessage ("OnCollisionEnter", new Collision (box), SendMessageOptions.DontRequireReceiver);
						break;
					}
		// Rigidbody overlaps use only trigger boxes; a box that is disabled or made solid also
		// ends its pairs.
		foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ())
			foreach (BoxCollider box in boxes)
				if (!box.enabled || !box.isTrigger || !Within (body.transform.position, box))
					within.Remove ((body, box));
				else if (within.Add ((body, box))) {
					body.SendMessage ("OnTriggerEnter", box, SendMessageOptions.DontRequireReceiver);
					// The box hears of the entry only if the body has a collider to pass.
					if (body.GetComponent<Collider> () is Collider collider)
						box.SendMessage ("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
				}
		// A level that a script requested is loaded at the end of the step, always with lvlStart.
		if (Application.levelToLoad >= 0)
			Load (Application.levelToLoad, "lvlStart");
	}

	static bool Within (Vector3 p, BoxCollider box)
	{
		// Ignores rotation and scale and allows 0.1 of slack. For a Level.Box at the origin, the
		// point (0.55, 0, 0) is inside, since 0.55 ≤ 0.6 and |−1| ≤ 1.1.
		Vector3 d = p - (box.transform.position + box.center);
		return Math.Abs (d.x) <= box.size.x / 2 + 0.1f && Math.Abs (d.y) <= box.size.y / 2 + 0.1f && Math.Abs (d.z) <= box.size.z / 2 + 0.1f;
	}

	static float Dot (Vector3 a, Vector3 b)
	{
		return a.x * b.x + a.y * b.y + a.z * b.z;
	}

	static bool Has (MonoBehaviour b, string method)
	{
		// Checks each class from the script's own up to but not including MonoBehaviour, so
		// private methods of base scripts count and MonoBehaviour's own methods do not.
		for (Type t = b.GetType (); t != typeof (MonoBehaviour); t = t.BaseType)
			if (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any (m => m.Name == method))
				return true;
		return false;
	}

	/// <summary>The level, the kill text, the hero's life, the enemies alive, the dialogs open,
	/// the time scale and the mission text typed so far.</summary>
	public static string Status ()
	{
		// Level's fields stay null on the story menu, so a missing hero means the menu.
		if (!level.hero)
			return "level " + Application.loadedLevel + " | story menu";
		var open = new List<string> ();
		foreach (var (dialog, name) in new [] { (level.MD, "briefing"), (level.successDialog, "success"), (level.failedDialog, "failed") })
			if (dialog.activeSelf)
				open.Add (name);
		// The enemy count includes both the Enemy and BEnemy tags; life prints with three
		// decimals.
		return string.Format (CultureInfo.InvariantCulture, "level {0} | kills {1} | life {2:0.000} | enemies {3} | dialogs {4} | timeScale {5} | mission \"{6}\"",
			Application.loadedLevel, level.kills.text, level.camera.GetComponent<herohealth> ().lifecount,
			GameObject.FindGameObjectsWithTag ("Enemy").Length + GameObject.FindGameObjectsWithTag ("BEnemy").Length,
			open.Count > 0 ? string.Join (",", open) : "none", Time.timeScale, level.missionText.text);
	}
}
