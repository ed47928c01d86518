/*
 * Builds in code the objects a scene would hold for a build index and keeps handles to the ones
 * the host reads. Load builds the story menu for index 0 or 1 and otherwise a level whose camera
 * carries the chosen level script. BuildLevel wires the canvas, prefabs, hero, enemies, story
 * triggers and HeroController's many fields, in an order where each later step reads objects made
 * earlier. Make, Add, Box and Marker are the shared builders, Enemy and Gunman make enemies, and
 * Set writes a public field by name through reflection, as a serialized scene would.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// What a Unity scene file would hold, built in code: the story menu (build index 0 or 1) or a
/// level with the level script on the main camera. Art is blank placeholders.
/// </summary>
public class Level
{
	/// <summary>
	/// Handles kept for the host: Program reads hero, camera, kills, missionText, the dialogs and
	/// the four limbs from here. On the story menu all but camera stay null, which is how Status
	/// tells the menu apart.
	/// </summary>
	public GameObject camera, rig, hero, map, zombie, gunman, detector, thug;
	/// <summary>
	/// Private because only BuildLevel and Gunman read them; both are set before Gunman runs, since
	/// Gunman hands them to the gunman's fire controller.
	/// </summary>
	GameObject sparks, enemyMissile;
	public GameObject MD, successDialog, failedDialog, btns, bscreen, c2, raycube, vehicle, door, brokenDoor, things;
	public GameObject rightpunch, leftpunch, rightkick, leftkick, aim, eyeLasers, gun;
	public Text missionText, kills;

	/// <summary>
	/// Any script name other than lvlStart1, lvlStart2 or lvlStartlvl2 falls back to lvlStart.
	/// </summary>
	public static Level Load (int index, string script = "lvlStart")
	{
		Engine.Clear ();
		// Set before building because BuildLevel reads Application.loadedLevel to decide whether
		// the main spawner starts enabled, which it does only on level 3.
		Application.loadedLevel = index;
		var level = new Level ();
		if (index <= 1)
			level.BuildMenu ();
		else
			level.BuildLevel (script);
		return level;
	}

	/// <summary>
	/// The parent is set before the position, with worldPositionStays false, so x, y and z are
	/// local to the parent: Make ("Muzzle", gun, 0, 0, 0.5f) sits half a unit in front of the gun
	/// wherever the gun is. The object is activated or hidden last.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
	{
		var go = new GameObject (name) { tag = tag };
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		go.transform.localPosition = new Vector3 (x, y, z);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// With enabled false the component exists but starts switched off.
	/// </summary>
	static T Add<T> (GameObject go, bool enabled = true) where T : Behaviour, new()
	{
		T c = go.AddComponent<T> ();
		c.enabled = enabled;
		return c;
	}

	/// <summary>
	/// A 1 by 2 by 1 box lifted by 1 so it stands on the object's pivot: for an object at the
	/// origin it spans x and z from -0.5 to 0.5 and y from 0 to 2. Program.Within tests points
	/// against these same center and size values.
	/// </summary>
	static BoxCollider Box (GameObject go, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider> ();
		box.center = new Vector3 (0, 1, 0);
		box.size = new Vector3 (1, 2, 1);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The menu is a camera at (0, 1, -10) carrying lvlslct0 and three story objects at x = -3, 0
	/// and 3. Each story object gets a solid box so Program's click command can find it by name.
	/// </summary>
	void BuildMenu ()
	{
		camera = Make ("Main Camera", null, 0, 1, -10, "MainCamera");
		camera.AddComponent<Camera> ();
		lvlslct0 menu = camera.AddComponent<lvlslct0> ();
		menu.story1 = Make ("story1", null, -3);
		menu.story2 = Make ("story2");
		menu.story3 = Make ("story3", null, 3);
		foreach (GameObject story in new [] { menu.story1, menu.story2, menu.story3 })
			Box (story);
	}

	/// <summary>Pieces under child 0, a voice under child 1 and a map icon under child 2, as the
	/// scripts index them.</summary>
	static GameObject Enemy (string name, int pieces, float x, float z)
	{
		// Tagged Enemy, which Program.Status counts and EnemyController clears when the enemy
		// dies.
		GameObject enemy = Make (name, null, x, 0, z, "Enemy");
		enemy.AddComponent<Animator> ();
		enemy.AddComponent<AudioSource> ();
		NavMeshAgent agent = enemy.AddComponent<NavMeshAgent> ();
		// EnemyController attacks once the hero is within this distance and otherwise walks toward
		// the hero.
		agent.stoppingDistance = 1.5f;
		agent.speed = 2;
		Box (enemy);
		// The children are made in this order so that Stages is child 0, Voice child 1 and
		// Marker's Icon child 2.
		GameObject stages = Make ("Stages", enemy);
		for (int i = 0; i < pieces; i++)
			Make ("Stage" + (i + 1), stages).AddComponent<MeshRenderer> ();
		Add<AudioSource> (Make ("Voice", enemy), false);
		Marker (enemy);
		return enemy;
	}

	static void Marker (GameObject go)
	{
		// The Icon child is appended after any children the object already has.
		go.AddComponent<MapMarker> ().icon = Make ("Icon", go).AddComponent<Image> ();
	}

	/// <summary>
	/// The canvas and dialogs come first because the level script's fields and HeroController point
	/// at them. sparks and enemyMissile are set before Gunman runs, and hero exists before Gunman
	/// hands it to the attack script.
	/// </summary>
	void BuildLevel (string script)
	{
		// One click sound, handed to Missions.
		var clip = new AudioClip ("click");
		GameObject canvas = Make ("Canvas");
		GameObject timebg = Make ("TimeBg", canvas), target = Make ("Target", canvas), lifebg = Make ("LifeBg", canvas);
		GameObject pause = Make ("Pause", canvas), joysticks = Make ("Joysticks", canvas), cashbar = Make ("CashBar", canvas, 0, 0, 0, "Untagged", false);
		// The mission, success and failed dialogs, the blood overlay and the life box panel start
		// hidden; Program.Status lists a dialog as open while its object is active.
		MD = Make ("MissionDialog", canvas, 0, 0, 0, "Untagged", false);
		successDialog = Make ("SuccessDialog", canvas, 0, 0, 0, "Untagged", false);
		failedDialog = Make ("FailedDialog", canvas, 0, 0, 0, "Untagged", false);
		bscreen = Make ("BloodScreen", canvas, 0, 0, 0, "Untagged", false);
		c2 = Make ("LifeBoxPanel", canvas, 0, 0, 0, "Untagged", false);
		missionText = Make ("MissionText", MD).AddComponent<Text> ();
		kills = Make ("Kills", canvas).AddComponent<Text> ();
		btns = Make ("Buttons", canvas);
		// Button order is fixed: Punch is child 0 and Kick child 2, which the lvlStartlvl2 branch
		// looks up by index. Every button starts active except Land.
		foreach (string name in new [] { "Punch", "Punch2", "Kick", "Kick2", "Fly", "Fire", "Land", "Lasers" })
			Make (name, btns, 0, 0, 0, "Untagged", name != "Land");
		GameObject playerBar = Make ("PlayerBar", canvas);
		Add<bar2> (playerBar).bar = playerBar.AddComponent<Image> ();

		map = Make ("Map", canvas);
		GameObject mapImage = Make ("MapImage", map), frame = Make ("MapFrame", mapImage);
		Make ("MapMask", frame);
		// The map's images and its controller all start disabled.
		foreach (GameObject part in new [] { mapImage, frame, Make ("PlayerIcon", frame), Make ("MapArrow", mapImage) })
			Add<Image> (part, false);
		Add<MapCanvasController> (mapImage, false);

		// Prefabs: blank placeholders but for the parts the scripts use.
		GameObject blood = Engine.Prefab (Make ("Blood"));
		// Sparks serve as the missile's impact effect and as the muzzle effects of both the hero's
		// and the gunman's guns.
		sparks = Engine.Prefab (Make ("Sparks"));
		enemyMissile = Engine.Prefab (Make ("EnemyMissile"));
		// Five stage pieces; built as a full enemy, then made a prefab, and given to both spawners
		// as their only prefab.
		zombie = Enemy ("Zombie", 5, 0, 0);
		zombie.AddComponent<EnemyController> ().bloodparticles = blood;
		Engine.Prefab (zombie);
		// Program.Step gives each copy of this missile one OnCollisionEnter when it first reaches
		// a solid box.
		GameObject missile = Engine.Prefab (Make ("Missile"));
		destroyOnCollision shot = missile.AddComponent<destroyOnCollision> ();
		shot.newMaterial = new Material ("Spent");
		shot.effect = sparks;

		// The level camera carries the level script and the per-level controllers below; Missions
		// plays through its AudioSource.
		camera = Make ("Main Camera", null, 0, 10, -10, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		// The rig starts at (0, 4, -8), the hero's start at the origin plus CameraFollow's far
		// offset, so it does not jump on its first following frame.
		rig = Make ("CameraRig", null, 0, 4, -8, "maincamera2");
		GameObject carcamera = Make ("CutsceneCamera"), carcontrols = Make ("CarControls", canvas, 0, 0, 0, "Untagged", false);
		GameObject enemy1 = Make ("IntroZombie", null, 10, 0, 10), enemy2 = Make ("IntroVictim", null, 8, 0, 8);
		enemy1.AddComponent<Animator> ();
		// The intro zombie walks between two points once its CharterScript is enabled; the script
		// starts off.
		Add<CharterScript> (enemy1, false).points = new [] { Make ("IntroPoint1", null, 10, 0, 0).transform, Make ("IntroPoint2", null, 10, 0, 10).transform };
		GameObject enemyFake = Make ("FakeEnemies");
		Make ("Fake1", enemyFake).AddComponent<Animator> ();
		Make ("Fake2", enemyFake).AddComponent<Animator> ();
		// Witness is a child placed 2 units along x from the house at z 40; the house and witness
		// reach the level script as newposition and newposition2.
		GameObject house = Make ("House", null, 0, 0, 40), witness = Make ("Witness", house, 2);
		house.AddComponent<AudioSource> ();
		Add<AudioSource> (witness, false);
		witness.AddComponent<Animation> ();
		GameObject body = Make ("Body", witness);
		for (int i = 0; i < 4; i++)
			Make ("Part" + i, body);

		// The main camera's parts, in their inspector order.
		MonoBehaviour levelScript = script == "lvlStart1" ? camera.AddComponent<lvlStart1> () : script == "lvlStart2" ? camera.AddComponent<lvlStart2> ()
			: script == "lvlStartlvl2" ? camera.AddComponent<lvlStartlvl2> () : camera.AddComponent<lvlStart> ();
		GameDialogs dialogs = camera.AddComponent<GameDialogs> ();
		dialogs.successDialog = successDialog;
		dialogs.failedDialog = failedDialog;
		// Program.Status reads the hero's life from this component's lifecount.
		camera.AddComponent<herohealth> ();
		// Level 3's script enables no spawner: there it runs as set in the scene.
		EnemySpawner spawner = Add<EnemySpawner> (camera, Application.loadedLevel == 3);
		spawner.prefabs = new [] { zombie };
		// Four spawn points at the corners (±12, 0, ±12).
		spawner.points = new [] { Make ("Spawn1", null, 12, 0, 12).transform, Make ("Spawn2", null, -12, 0, 12).transform, Make ("Spawn3", null, -12, 0, -12).transform, Make ("Spawn4", null, 12, 0, -12).transform };
		spawner.interval = 2;
		spawner.count = 12;
		// A second, disabled spawner with one point at z 25, just past the door at z 20, and a
		// count of 3.
		EnemySpawner1 doorSpawner = Add<EnemySpawner1> (camera, false);
		doorSpawner.prefabs = new [] { zombie };
		doorSpawner.points = new [] { Make ("DoorSpawn", null, 0, 0, 25).transform };
		doorSpawner.count = 3;
		// TimeController is added but starts off.
		Add<TimeController> (camera, false);
		Missions missions = camera.AddComponent<Missions> ();
		missions.missionTextMesh = missionText;
		missions.audioSource = camera.GetComponent<AudioSource> ();
		missions.clip = clip;

		// Tagged Player; EnemyController finds its target by this tag.
		hero = Make ("Hero", null, 0, 0, 0, "Player");
		// The level script's inspector fields.
		var fields = new Dictionary<string, object> {
			{ "hero", hero }, { "buttons", btns }, { "joyssticks", joysticks }, { "MD", MD }, { "timebg", timebg }, { "target", target },
			{ "lifebg", lifebg }, { "pause", pause }, { "map", map }, { "mainCamera2", rig }, { "maincamera", camera }, { "enemyFake", enemyFake },
			{ "blastparticles", Engine.Prefab (Make ("Blast")) }, { "newposition", house }, { "newposition2", witness },
			{ "carcontrols", carcontrols }, { "carcamera", carcamera }, { "enemy1", enemy1 }, { "enemy2", enemy2 }
		};
		// The dictionary keys name public fields of the level scripts, spellings included. Because
		// the loop below sets only the fields the chosen script declares, one dictionary serves
		// all four scripts. The intro script gets extra fields here.
		if (levelScript is lvlStartlvl2) {
			// The intro: a turning camera cube, its start pose, the hero's cube, the actors shown
			// and the controls and Enemy1 hidden.
			GameObject cube = Make ("CameraCube", null, 0, 10), start = Make ("CameraStart", null, 0, 10, -30);
			// Punch and Kick are found by the child indices fixed where the buttons were made.
			GameObject punch = btns.transform.GetChild (0).gameObject, kick = btns.transform.GetChild (2).gameObject;
			cube.AddComponent<rotationCam> ();
			start.transform.eulerAngles = new Vector3 (0, 45, 0);
			// The indexer adds or replaces an entry. time is a boxed float, so the script's field
			// has to be a float for SetValue to accept it.
			foreach (var (field, value) in new (string, object)[] { ("cameraCube", cube), ("cameracube2", start), ("heroCube3", Make ("HeroCube", null, 0, 2, -4)),
				("joystick", joysticks), ("punchbtn", punch), ("kickbtn", kick),
				("Enemy1", Make ("Enemy1", null, 10, 0, 10, "Untagged", false)), ("time", 2f) })
				fields [field] = value;
			// All five actors share one spot at (8, 0, 12).
			foreach (string actor in new [] { "Gangster1", "InnocentMurga", "innocentmurga2", "fake5", "fake6" })
				fields [actor] = Make (actor, null, 8, 0, 12);
			foreach (GameObject control in new [] { joysticks, punch, kick })
				control.SetActive (false);
		}
		// Type.GetField finds only public fields, so a key the script lacks is skipped here,
		// whereas Set alone would throw on it.
		foreach (var field in fields)
			if (levelScript.GetType ().GetField (field.Key) != null)
				Set (levelScript, field.Key, field.Value);
		// Gives the hero's Animator the tag Action for the punch, attack and Fly states.
		hero.AddComponent<Animator> ().tags = new Dictionary<string, string> { { "punch", "Action" }, { "attack1", "Action" }, { "attack2", "Action" }, { "attack4", "Action" }, { "Fly", "Action" } };
		hero.AddComponent<Animation> ();
		hero.AddComponent<CapsuleCollider> ();
		hero.AddComponent<CharacterController> ();
		// HeroController's fields are filled near the end, once every object they point to exists.
		HeroController hc = hero.AddComponent<HeroController> ();
		hero.AddComponent<mainscenehero> ();
		// DetectEnemyNum and PlayerDetector both get the close-fight detector made below.
		DetectEnemyNum detectEnemy = hero.AddComponent<DetectEnemyNum> ();
		PlayerDetector playerDetector = hero.AddComponent<PlayerDetector> ();
		Add<RadarSystem> (hero, false);
		// Punches sit at height 1.2 and kicks at 0.5, all 0.5 in front, with left and right
		// mirrored in x. These assignments also fill the public fields Program uses to find the
		// limbs.
		GameObject[] limbs = {
			rightpunch = Make ("RightPunch", hero, 0.3f, 1.2f, 0.5f), leftpunch = Make ("LeftPunch", hero, -0.3f, 1.2f, 0.5f),
			rightkick = Make ("RightKick", hero, 0.2f, 0.5f, 0.5f), leftkick = Make ("LeftKick", hero, -0.2f, 0.5f, 0.5f)
		};
		foreach (GameObject limb in limbs) {
			// Limb colliders start disabled, and Program lets a limb strike only while its capsule
			// is enabled and its AudioSource has just played, so a limb must be armed before it
			// can hit.
			limb.AddComponent<CapsuleCollider> ().enabled = false;
			limb.AddComponent<AudioSource> ();
		}
		// The aim line and its TargetDefiner1 are on from the start, unlike the eye lasers below.
		aim = Make ("Aim", hero, 0, 1, 0.5f);
		aim.AddComponent<LineRenderer> ();
		aim.AddComponent<TargetDefiner1> ();
		eyeLasers = Make ("EyeLasers", hero, 0, 1.7f, 0.2f);
		Add<TargetDefiner> (eyeLasers, false);
		Make ("LeftEye", eyeLasers).AddComponent<LineRenderer> ().enabled = false;
		Make ("RightEye", eyeLasers).AddComponent<LineRenderer> ().enabled = false;
		gun = Make ("Gun", hero, 0.3f, 1, 0.6f);
		gun.AddComponent<AudioSource> ();
		// The hero's gun fires the missile prefab from a muzzle half a unit ahead of the gun.
		fireController1 fire = gun.AddComponent<fireController1> ();
		fire.Missile = missile;
		fire.effect2 = sparks;
		fire.bulletPos = Make ("Muzzle", gun, 0, 0, 0.5f).transform;
		fire.shotSound = new AudioClip ("shot");

		// The close fight: enemyDetector's object faces its enemy, and its enemies are legacy-animated.
		detector = Make ("EnemyDetector", hero);
		detector.AddComponent<AudioSource> ();
		Add<LookAtTarget2> (detector, false);
		enemyDetector close = detector.AddComponent<enemyDetector> ();
		close.player = hero;
		// Tagged thug rather than Enemy, so Program.Status does not count it.
		thug = Make ("Thug", null, -20, 0, -20, "thug");
		thug.AddComponent<Animation> ();
		thug.AddComponent<CapsuleCollider> ();
		GameObject thugBody = Make ("Body", thug);
		for (int i = 0; i < 3; i++)
			Make ("Piece" + i, thugBody);
		// With the thug as the only entry, DetectEnemyNum's enemyTag stays 1 while the thug
		// exists.
		close.Enemies = new [] { thug };
		// One enemyDetector instance is shared by both hero scripts.
		detectEnemy.detector = playerDetector.detector = close;
		detector.GetComponent<LookAtTarget2> ().target = thug.transform;

		CameraFollow follow = rig.AddComponent<CameraFollow> ();
		follow.target = hero.transform;
		// The intro's rig holds until f_herostart.
		follow.follow = !(levelScript is lvlStartlvl2);

		// Story triggers, contacts and the door.
		raycube = Make ("RayCube", null, 0, 0, 0, "Untagged", false);
		// The helicopter stands 2 units along z from its helipad trigger at (30, 0, 30) and shows
		// on the map.
		vehicle = Make ("Helicopter", null, 30, 0, 32);
		Marker (vehicle);
		// Trigger boxes at the four corners (±30, 0, ±30); Program's enter command reaches them by
		// tag.
		foreach (var (name, tag, x, z) in new [] { ("Helipad", "heli", 30f, 30f), ("LifeBox", "lifebox", -30f, 30f), ("InCube", "incube", 30f, -30f), ("OutCube", "outcube", -30f, -30f) })
			Box (Make (name, null, x, 0, z, tag), true);
		// Eleven story triggers in a row at z 60, each tagged with its own name. Entry i sits at x
		// = -50 + 10i, so shop is at -50, cube (i = 3) at -20 and Gun at 50.
		string[] story = { "shop", "thiefcar", "finaldesti", "cube", "wood2", "male1", "Video", "w2", "wd1", "axe", "Gun" };
		for (int i = 0; i < story.Length; i++)
			Box (Make ("Story " + story [i], null, -50 + 10 * i, 0, 60, story [i]), true);
		// Solid contacts, each with an AudioSource; Program's touch command reaches them by tag.
		foreach (var (name, tag, x, z) in new [] { ("Cash", "Cash", 5f, -5f), ("Traffic", "traffic", -40f, 0f), ("Chair", "chair", 5f, 5f), ("Ground", "ground", 0f, -60f) })
			Box (Make (name, null, x, 0, z, tag)).gameObject.AddComponent<AudioSource> ();
		// Finds the Traffic object just made, the only one tagged traffic here, and drives it
		// between two road points.
		GameObject traffic = GameObject.FindWithTag ("traffic");
		traffic.AddComponent<CharterScript> ().points = new [] { Make ("Road1", null, -40, 0, 20).transform, Make ("Road2", null, -40, 0, -20).transform };
		// The wheels alternate left and right in x (±0.5); the first two sit at the front and the
		// last two at the back in z (±0.7).
		for (int i = 0; i < 4; i++)
			Make ("Wheel" + (i + 1), traffic, i % 2 == 0 ? -0.5f : 0.5f, 0.3f, i < 2 ? 0.7f : -0.7f).AddComponent<tyrerotate> ();
		Make ("Fan", null, -10, 3, 40).AddComponent<fanrotate> ();
		Make ("Fan1", null, 10, 3, 40).AddComponent<fanrotate1> ();
		// The crate has a Rigidbody, so Program.Step sends it OnTriggerEnter when it ends up
		// inside a trigger box.
		things = Make ("Crate", null, -5, 0, 5, "things");
		Box (things);
		things.AddComponent<Rigidbody> ();
		// The solid door and the hidden broken door share a spot at z 20; HeroController gets them
		// as realdoor and doordamge.
		door = Make ("Door", null, 0, 0, 20, "door");
		Box (door);
		brokenDoor = Make ("BrokenDoor", null, 0, 0, 20, "Untagged", false);
		brokenDoor.AddComponent<Rigidbody> ();
		brokenDoor.AddComponent<doordamge> ().door = Engine.Prefab (Make ("DoorPieces"));
		// A second object tagged door, a trigger just behind the solid door; touch and enter pick
		// whichever door-tagged object is nearest the hero.
		Box (Make ("DoorFrame", null, 0, 0, 20.5f, "door"), true);

		// Comes after hero, sparks and enemyMissile are set, because Gunman reads all three.
		gunman = Gunman (2, 40);

		hc.player = hero;
		hc.rightpunch = rightpunch;
		hc.leftpunch = leftpunch;
		hc.rightkick = rightkick;
		hc.leftkick = leftkick;
		hc.KilledEnemies = kills;
		hc.CashEarned = Make ("Cash Text", canvas).AddComponent<Text> ();
		hc.punchsound = new AudioClip ("punch");
		hc.hitsound = new AudioClip ("hit");
		hc.cashcollection = new AudioClip ("cash");
		hc.btns = btns;
		hc.pasuebtn = pause;
		hc.joysticks = joysticks;
		hc.cashbar = cashbar;
		hc.raycube = raycube;
		hc.EyeLasers = eyeLasers;
		hc.c2 = c2;
		hc.cam1 = rig;
		hc.map = map;
		hc.maincam = camera;
		hc.vehicle = vehicle;
		hc.doordamge = brokenDoor;
		hc.realdoor = door;
		hc.bscreen = bscreen;

		// The story sequences' actors: blank placeholders with the parts that they use.
		hc.carcamera = Make ("CarCamera", null, -20, 4, 52);
		// The car camera follows the hero with its own CameraFollow and carries a car that shows
		// on the map.
		hc.carcamera.AddComponent<CameraFollow> ().target = hero.transform;
		GameObject car = Make ("Car", hc.carcamera);
		car.AddComponent<MeshRenderer> ();
		Marker (car);
		hc.suitedman = Make ("SuitedMan", null, -50, 0, 62);
		hc.suitedman.AddComponent<Animation> ();
		hc.gard = Make ("Guard", null, 10, 0, 62);
		hc.gard.AddComponent<Animator> ();
		hc.c1 = Make ("C1", canvas, 0, 0, 0, "Untagged", false);
		hc.life = lifebg;
		hc.paused = pause;
		hc.Vcam = Make ("VideoCamera", null, 10, 3, 55, "Untagged", false);
		hc.pcam = Make ("PlayerCamera");
		// Finds the cube story trigger made above at (-20, 0, 60).
		hc.cube = GameObject.FindWithTag ("cube");
		hc.hummercar = Make ("Hummer", null, -10, 0, 70);
		Box (hc.hummercar, true);
		Marker (hc.hummercar);
		// Set writes each of these HeroController fields by name. All eight objects share (0, 0,
		// 70), and only dummyredcar, ambulance and gunleft start active.
		foreach (var (field, active) in new [] { ("dummycarnew", false), ("dummyredcar", true), ("newhummer", false), ("newperson", false), ("ambulance", true), ("policecar1", false), ("gunpick", false), ("gunleft", true) })
			Set (hc, field, Make (field, null, 0, 0, 70, "Untagged", active));
		// Boys 1 to 4 stand at x = 2, 4, 6 and 8 on z 65 and, once their CharterScript is on, run
		// between z 80 and z 65. Only boy1 gets a map marker.
		for (int i = 1; i <= 4; i++) {
			GameObject boy = Make ("Boy" + i, null, 2 * i, 0, 65);
			boy.AddComponent<Animator> ();
			Add<CharterScript> (boy, false).points = new [] { Make ("Run1", null, 2 * i, 0, 80).transform, Make ("Run2", null, 2 * i, 0, 65).transform };
			Set (hc, "boy" + i, boy);
		}
		Marker (hc.boy1);
		// The intro shows the hero.
		hero.SetActive (!(levelScript is lvlStartlvl2));
	}

	/// <summary>A gunman of type n, which walks its patrol from x toward the hero: EnemyAttackn
	/// with its EnemyFireControllern (plain EnemyFireController for type 2).</summary>
	public GameObject Gunman (int n, float x)
	{
		// For n = 2 this adds EnemyAttack2 and EnemyFireController; for n = 20 it adds
		// EnemyAttack20 and EnemyFireController20.
		GameObject gunman = Enemy ("Gunman", 5, x, 0);
		// Patrols between x - 20 and x on z 0; with x = 40 that is from (20, 0, 0) to (40, 0, 0).
		gunman.AddComponent<charterscript3> ().points = new [] { Make ("Patrol1", null, x - 20).transform, Make ("Patrol2", null, x).transform };
		GameObject gun = Make ("GunmanGun", gunman, 0.3f, 1, 0.5f);
		// Both types are looked up by name in the assembly that holds EnemyAttack2.
		Component attack = gunman.AddComponent (typeof (EnemyAttack2).Assembly.GetType ("EnemyAttack" + n));
		// Each Set below needs the named public field on that type, so both the attack and the
		// fire scripts of every type used have to declare these names.
		Set (attack, "hero", hero);
		Set (attack, "gun", gun);
		Set (attack, "pistol", Make ("Pistol", gunman));
		Set (attack, "look", gunman);
		Set (attack, "enemyfiresound", new AudioClip ("enemy shot"));
		Component fire = gunman.AddComponent (typeof (EnemyAttack2).Assembly.GetType ("EnemyFireController" + (n == 2 ? "" : n.ToString ())));
		Set (fire, "Missile", enemyMissile);
		Set (fire, "effect", sparks);
		Set (fire, "effect2", sparks);
		Set (fire, "nc", hero);
		// The gunman's bullets leave from a muzzle half a unit ahead of its gun.
		Set (fire, "bulletPos", Make ("GunmanMuzzle", gun, 0, 0, 0.5f).transform);
		return gunman;
	}

	/// <summary>Sets an inspector field by its name, as a scene file does.</summary>
	static void Set (Component c, string field, object value)
	{
		// GetField finds public fields only; for a missing name it returns null, and the SetValue
		// call then throws a NullReferenceException.
		c.GetType ().GetField (field).SetValue (c, value);
	}
}
