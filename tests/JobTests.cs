/*
 * Runs the game scripts through the example's host, one test per job, and checks what a player
 * would see. Each test first calls Load, which builds a level through Program.Load; L then reaches
 * that level's objects. Do feeds text commands to Program.Run, and Wait feeds it "wait" commands.
 * Program.Step advances the scene by a single step. The engine's state lives in static fields, as
 * do script counters such as HeroController.carcount, so the assembly attribute turns off parallel
 * runs. Several tests also set those statics to known values before they act.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>One test a job, run through the example's host as the program joins the scripts.</summary>
public class JobTests
{
	/// <summary>
	/// This is read on every use, so after each Load it gives the level that was just built.
	/// </summary>
	internal static Level L => Program.level;

	/// <summary>
	/// Tests that name no script load the level with "lvlStart".
	/// </summary>
	internal static void Load (int index, string script = "lvlStart") => Program.Load (index, script);

	/// <summary>
	/// Every command must make Program.Run return null. Any other value fails the test, and xUnit
	/// prints that value.
	/// </summary>
	internal static void Do (params string[] commands)
	{
		foreach (string command in commands)
			Assert.Null (Program.Run (command));
	}

	/// <summary>
	/// The invariant culture keeps the decimal point, so 1.5f becomes "wait 1.5" even under
	/// cultures that write "1,5".
	/// </summary>
	internal static void Wait (float seconds) => Do ("wait " + seconds.ToString (System.Globalization.CultureInfo.InvariantCulture));

	/// <summary>A GameObject field of the level script on the main camera.</summary>
	internal static GameObject Field (string name)
	{
		// GetComponent returns the first MonoBehaviour on the camera, so the level script must be
		// the first behaviour on it. GetField without binding flags finds only public instance
		// fields, and a name it can't find gives null, which then fails on GetValue.
		MonoBehaviour script = L.camera.GetComponent<MonoBehaviour> ();
		return (GameObject)script.GetType ().GetField (name).GetValue (script);
	}

	/// <summary>
	/// FindObjectsOfType skips inactive objects, so this counts only the active transforms with
	/// exactly that name. Clones keep the prefab's name here, which is why "Missile" counts the
	/// missiles that have been instantiated.
	/// </summary>
	internal static int Count (string name) => Object.FindObjectsOfType<Transform> ().Count (t => t.name == name);

	/// <summary>
	/// First throws InvalidOperationException when no active transform has that name.
	/// </summary>
	internal static Transform Named (string name) => Object.FindObjectsOfType<Transform> ().First (t => t.name == name);

	/// <summary>A zombie from the level's prefab at (x, 0, z); a still one does not walk.</summary>
	internal static GameObject Zombie (float x, float z, bool still = false)
	{
		// Speed 0 leaves the agent in place. The Step that follows gives the new clone a step of
		// the scene before the caller acts on it.
		GameObject zombie = Object.Instantiate (L.zombie, new Vector3 (x, 0, z), Quaternion.identity);
		zombie.GetComponent<NavMeshAgent> ().speed = still ? 0 : 2;
		Program.Step ();
		return zombie;
	}

	[Fact]
	public void StoryMenuLoadsTheClickedStory ()
	{
		// Each row pairs a story button with the level index it must load. The menu level is
		// loaded again for every row because each click replaces it.
		foreach (var (story, index) in new [] { ("story1", 2), ("story2", 18), ("story3", 19) }) {
			Load (0);
			Do ("click " + story);
			Assert.Equal (index, Application.loadedLevel);
			Assert.NotNull (L.hero);
		}
		Load (1);
		// The stub clears the button at the end of each frame, so this tap lasts for a single
		// step. The following step, with the pointer moved, has no press, and level 1 must stay
		// loaded.
		Input.Tap (new Vector3 (0, 50, 0));
		Program.Step ();
		Input.mousePosition = new Vector3 (-3, 0, 0);
		Program.Step ();
		Assert.Equal (1, Application.loadedLevel);
	}

	[Theory]
	[InlineData ("lvlStart", 4, true)]
	[InlineData ("lvlStart", 3, false)]
	[InlineData ("lvlStart", 18, false)]
	[InlineData ("lvlStart1", 17, true)]
	[InlineData ("lvlStart2", 8, false)]
	[InlineData ("lvlStart2", 9, true)]
	public void LevelOpensOnItsBriefing (string script, int index, bool briefing)
	{
		// These statics survive a scene unload, so they are set to nonzero and true values first.
		// The asserts then show that loading the level resets them.
		HeroController.carcount = 4;
		CarController.destinationcount = 2;
		HeroController.isBomb = true;
		HeroController.islevelcomplete = true;
		Load (index, script);
		// The briefing panel is shown on only some levels. In the rows, level 3 under "lvlStart"
		// and level 8 under "lvlStart2" have none.
		Assert.Equal (briefing, L.MD.activeSelf);
		foreach (string hud in new [] { "timebg", "target", "lifebg", "pause" })
			Assert.False (Field (hud).activeSelf, hud);
		Assert.Equal (0, HeroController.carcount + CarController.destinationcount);
		Assert.False (HeroController.isBomb || HeroController.islevelcomplete);
	}

	[Theory]
	[InlineData ("lvlStart", 4, true, false)]
	[InlineData ("lvlStart", 18, false, false)]
	[InlineData ("lvlStart1", 17, true, true)]
	[InlineData ("lvlStart2", 18, false, true)]
	public void PlayHandsOverTheControls (string script, int index, bool spawner, bool clock)
	{
		Load (index, script);
		Do ("Btn_Play");
		Assert.False (L.MD.activeSelf);
		foreach (string hud in new [] { "lifebg", "pause", "hero", "target", "buttons", "joyssticks" })
			Assert.True (Field (hud).activeSelf, hud);
		Assert.All (L.map.GetComponentsInChildren<Image> (), image => Assert.True (image.enabled));
		// The spawner and the clock are enabled per row: for example, level 18 under "lvlStart2"
		// runs the clock but has no spawner.
		Assert.Equal (spawner, L.camera.GetComponent<EnemySpawner> ().enabled);
		Assert.Equal (clock, L.camera.GetComponent<TimeController> ().enabled);
		Assert.Equal (clock, L.map.GetComponentInChildren<MapCanvasController> ().enabled);
	}

	[Fact]
	public void LevelThreeIntroEndsOnTheBriefing ()
	{
		Load (3);
		GameObject enemy1 = Field ("enemy1"), carcamera = Field ("carcamera"), carcontrols = Field ("carcontrols");
		// The waits add up to a timeline: enemy1 walks at 0.2 s and has stopped by 7.2 s. The
		// briefing is still hidden at 8.8 s and shown at 9.1 s, and enemy1 has not moved since it
		// stopped.
		Wait (0.2f);
		Assert.True (enemy1.GetComponent<CharterScript> ().enabled);
		Wait (7);
		Assert.False (enemy1.GetComponent<CharterScript> ().enabled);
		Vector3 stopped = enemy1.transform.position;
		Wait (1.6f);
		Assert.False (L.MD.activeSelf);
		Wait (0.3f);
		Assert.True (L.MD.activeSelf);
		Assert.Equal (stopped, enemy1.transform.position);
		Assert.False (Field ("enemy2").activeSelf || carcamera.activeSelf);
		Assert.True (carcontrols.activeSelf);
	}

	[Theory]
	[InlineData (5, true)]
	[InlineData (7, false)]
	public void IntroCameraGlidesToTheHeroThenHandsOver (int index, bool enemy1)
	{
		Load (index, "lvlStartlvl2");
		lvlStartlvl2 intro = L.camera.GetComponent<lvlStartlvl2> ();
		GameObject cube = intro.cameraCube, heroCube = intro.heroCube3;
		Assert.False (L.hero.activeSelf);
		Wait (0.05f);
		Assert.False (cube.GetComponent<rotationCam> ().enabled);
		// At 60 frames a second, 0.05 s is three frames, enough for the cube to turn to a yaw of
		// 45 degrees.
		Assert.Equal (45, cube.transform.eulerAngles.y);
		Assert.True (L.hero.activeSelf);
		Wait (1);
		// At 1.05 s the cube's z must lie between -21 and -19. The controls, the radar and camera
		// following stay off during the glide.
		Assert.InRange (cube.transform.position.z, -30 + 9, -30 + 11);
		Assert.False (intro.joystick.activeSelf || intro.kickbtn.activeSelf || L.hero.GetComponent<RadarSystem> ().enabled || L.rig.GetComponent<CameraFollow> ().follow);
		Wait (2);
		// By 3.05 s the cube sits on heroCube3, within Vector3's 1e-5 tolerance, and every control
		// has been handed back.
		Assert.Equal (heroCube.transform.position, cube.transform.position);
		Assert.True (intro.joystick.activeSelf && intro.punchbtn.activeSelf && intro.kickbtn.activeSelf && L.hero.GetComponent<RadarSystem> ().enabled);
		Assert.True (L.rig.GetComponent<CameraFollow> ().follow);
		Assert.False (intro.Gangster1.activeSelf || intro.InnocentMurga.activeSelf || intro.innocentmurga2.activeSelf || intro.fake5.activeSelf || intro.fake6.activeSelf);
		Assert.Equal (enemy1, intro.Enemy1.activeSelf);
	}

	[Fact]
	public void BriefingIsTypedOneCharacterAStep ()
	{
		const string brief = "Variety of zombies came fast, use your gun and shoot all the zombies.";
		Load (4);
		AudioSource click = L.camera.GetComponent<AudioSource> ();
		// After 1 s of typing, 8 to 10 characters are shown. They must form the start of the
		// brief, and the click sound must have played once for each character.
		Wait (1);
		Assert.InRange (L.missionText.text.Length, 8, 10);
		Assert.StartsWith (L.missionText.text, brief);
		Assert.Equal (L.missionText.text.Length, click.played.Count);
		Wait (8);
		Assert.Equal (brief, L.missionText.text);
		Assert.True (L.camera.GetComponent<Missions> ().isMissionTyping);
		// Once the brief is fully typed, calling StartMissionMessage types the second message
		// within 4.5 s.
		L.camera.GetComponent<Missions> ().StartMissionMessage ();
		Wait (4.5f);
		Assert.Equal ("Criminal is Breaking Out his Gang Members", L.missionText.text);

		// Level 2 starts in typing mode but still shows no text at 0.2 s.
		Load (2);
		Wait (0.2f);
		Assert.True (L.camera.GetComponent<Missions> ().isMissionTyping);
		Assert.Equal ("", L.missionText.text);
	}

	/// <summary>
	/// Each row pairs a button with the index of the limb it arms, in the order of the limbs array
	/// below, and with the hero's animation state.
	/// </summary>
	[Theory]
	[InlineData ("punchBtn", 0, "punch")]
	[InlineData ("punchBtn2", 1, "attack1")]
	[InlineData ("kickBtn", 2, "attack2")]
	[InlineData ("kickBtn2", 3, "attack4")]
	public void StrikeArmsItsLimbAndTakesOneLife (string button, int limb, string state)
	{
		Load (4);
		// The zombie stands off the hero's +x side. The strike must turn the hero to face it
		// (forward.x > 0.9) and leave the zombie two lives. It also spawns one Blood object, which
		// is gone 1.1 s later.
		GameObject zombie = Zombie (1.4f, 0.2f);
		Do (button);
		GameObject[] limbs = { L.rightpunch, L.leftpunch, L.rightkick, L.leftkick };
		for (int i = 0; i < 4; i++)
			Assert.Equal (i == limb, limbs [i].GetComponent<CapsuleCollider> ().enabled);
		Assert.True (L.hero.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName (state));
		Assert.True (L.hero.transform.forward.x > 0.9f);
		Assert.Equal (2, zombie.GetComponent<EnemyController> ().enemylifecount);
		Assert.True (zombie.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("hit"));
		Assert.Equal (1, Count ("Blood"));
		Wait (1.1f);
		Assert.Equal (0, Count ("Blood"));

		// Once the hero is back in idle, a collision with the zombie takes no life: the count
		// stays at 2.
		L.hero.GetComponent<Animator> ().Play ("idle");
		L.hero.SendMessage ("OnCollisionEnter", new Collision (zombie.GetComponent<BoxCollider> ()));
		Assert.Equal (2, zombie.GetComponent<EnemyController> ().enemylifecount);
	}

	[Fact]
	public void ZombiesWalkToTheHeroAndDrainItsLife ()
	{
		Load (4);
		EnemySpawner spawner = L.camera.GetComponent<EnemySpawner> ();
		// A single spawn point 8 units down +z, with a count of 1, makes the zombie this test
		// finds the only one.
		spawner.points = new [] { new GameObject ("Near").transform };
		spawner.points [0].position = new Vector3 (0, 0, 8);
		spawner.count = 1;
		Do ("Btn_Play");
		Wait (2.1f);
		GameObject zombie = Object.FindObjectsOfType<EnemyController> ().Single ().gameObject;
		// At 2.1 s the zombie has barely left its spawn point at z 8. By 5.6 s it has reached z
		// 1.3–1.5, is attacking, and the blood screen is up.
		Assert.InRange (zombie.transform.position.z, 7.5f, 8);
		Assert.False (L.bscreen.activeSelf);
		Wait (3.5f);
		Assert.InRange (zombie.transform.position.z, 1.3f, 1.5f);
		Assert.True (zombie.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("attack"));
		Assert.True (L.bscreen.activeSelf);
		herohealth health = L.camera.GetComponent<herohealth> ();
		Assert.InRange (health.lifecount, 0.99f, 0.9999f);
		// Life is set to nearly nothing so that the next hit ends it. The failed dialog then
		// appears and the game is paused.
		health.lifecount = 0.00001f;
		Wait (0.5f);
		Assert.True (herohealth.lifeEnd);
		Assert.True (L.failedDialog.activeSelf);
		// With timeScale 0, Engine.Frame adds no time, so waits in seconds and Invoke timers stop
		// firing after this point.
		Assert.Equal (0, Time.timeScale);
	}

	/// <summary>
	/// Rows: on level 3, the 10th kill ends the level in success. On level 14, the 100th kill does
	/// not.
	/// </summary>
	[Theory]
	[InlineData (3, 10, true)]
	[InlineData (14, 100, false)]
	public void KillsEndTheLevelAtItsThreshold (int index, int kills, bool success)
	{
		Load (index);
		GameObject zombie = Zombie (10, 10);
		// The counter is set one below the row's number, so this zombie's death brings it exactly
		// to kills.
		HeroController.KilledEnemyCount = kills - 1;
		zombie.GetComponent<EnemyController> ().enemylifecount = 0;
		Program.Step ();
		Assert.True (zombie.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("death"));
		Assert.Equal ("Untagged", zombie.tag);
		Program.Step ();
		Assert.Equal (kills.ToString (), L.kills.text);
		// Nothing shows at 1.9 s. By 2.1 s the dead zombie has been destroyed, and the success
		// dialog and the paused time follow the row. Even at 1.9 s, the buttons are already hidden
		// on the row that succeeds.
		Wait (1.9f);
		Assert.False (L.successDialog.activeSelf);
		Assert.Equal (success, !L.btns.activeSelf);
		Wait (0.2f);
		Assert.True (zombie == null);
		Assert.Equal (success, L.successDialog.activeSelf);
		Assert.Equal (success ? 0 : 1, Time.timeScale);
	}

	[Fact]
	public void EyeLasersBurnForOneSecond ()
	{
		Load (4);
		// A still zombie stands at z 6, straight ahead of the hero.
		Zombie (0, 6, true);
		Do ("B_Fire");
		LineRenderer[] eyes = L.eyeLasers.GetComponentsInChildren<LineRenderer> ();
		Assert.True (HeroController.iseyeslaser && L.eyeLasers.GetComponent<TargetDefiner> ().enabled);
		Assert.All (eyes, eye => Assert.True (eye.enabled));
		// Each laser starts at its eye and ends at (0, 1.7, 5.5), half a unit short of the zombie.
		// Both lasers switch off after 1 s.
		Assert.Equal (new Vector3 (0, 1.7f, 5.5f), eyes [0].GetPosition (1));
		Assert.Equal (eyes [0].transform.position, eyes [0].GetPosition (0));
		Wait (1);
		Assert.False (HeroController.iseyeslaser || L.eyeLasers.GetComponent<TargetDefiner> ().enabled);
		Assert.All (eyes, eye => Assert.False (eye.enabled));
	}

	[Fact]
	public void FlyingSwapsTheButtonsUntilLanding ()
	{
		Load (4);
		Do ("touch ground");
		// On the ground, button 6 is hidden and button 0 is shown. In flight, button 6 is the only
		// one of the first eight shown.
		Assert.False (L.btns.transform.GetChild (6).gameObject.activeSelf);
		Assert.True (L.btns.transform.GetChild (0).gameObject.activeSelf);
		Do ("CamChange", "Fly_Girl");
		Assert.True (HeroController.isFlying && L.rig.GetComponent<CameraFollow> ().follow);
		// Flying raises the hero to y 10, compared to three decimals.
		Assert.Equal (10, L.hero.transform.position.y, 3);
		for (int i = 0; i < 8; i++)
			Assert.Equal (i == 6, L.btns.transform.GetChild (i).gameObject.activeSelf);
		GameObject cashbar = L.hero.GetComponent<HeroController> ().cashbar;
		Assert.True (cashbar.activeSelf);
		// Following is switched off by hand so the next assert shows that landing switches it back
		// on.
		L.rig.GetComponent<CameraFollow> ().follow = false;
		Do ("touch ground");
		Assert.False (HeroController.isFlying);
		for (int i = 0; i < 8; i++)
			Assert.Equal (i != 6, L.btns.transform.GetChild (i).gameObject.activeSelf);
		Assert.False (cashbar.activeSelf);
		Assert.True (L.rig.GetComponent<CameraFollow> ().follow);
		Assert.True (L.hero.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("idle"));
	}

	[Fact]
	public void CamChangeHoldsThenFollows ()
	{
		Load (4);
		CameraFollow rig = L.rig.GetComponent<CameraFollow> ();
		// CamChange toggles following. While following is off, the rig stays put even when the
		// hero moves.
		Do ("CamChange");
		Assert.False (rig.follow);
		Vector3 held = L.rig.transform.position;
		L.hero.transform.position = new Vector3 (5, 0, 5);
		Program.Step ();
		Assert.Equal (held, L.rig.transform.position);
		Do ("CamChange");
		Assert.True (rig.follow);
		// With following back on, the rig sits at the hero's position plus (0, 4, -8): the hero at
		// (5, 0, 5) gives (5, 4, -3).
		Assert.Equal (new Vector3 (5, 4, -3), L.rig.transform.position);
		Do ("CamChange");
		Assert.False (rig.follow);
	}

	[Fact]
	public void ControllerContactsCollectCashStopTrafficAndFindTheBomb ()
	{
		Load (4);
		// Both objects are looked up before the touches. Destroy marks an object at once in the
		// stub, so cash compares equal to null straight after it is collected.
		GameObject cash = GameObject.FindWithTag ("Cash"), traffic = GameObject.FindWithTag ("traffic");
		Do ("touch Cash");
		Assert.Equal (100, HeroController.TotalCash);
		Assert.True (cash == null);
		Do ("touch traffic");
		Assert.False (traffic.GetComponent<CharterScript> ().enabled);
		Vector3 parked = traffic.transform.position;
		Wait (1);
		Assert.Equal (parked, traffic.transform.position);
		// The bomb flag stays false until the chair is touched.
		Assert.False (HeroController.isBomb);
		Do ("touch chair");
		Assert.True (HeroController.isBomb);
	}

	[Fact]
	public void StoryTriggersPlayTheirSequence ()
	{
		// Debug.LogError writes to Console.Error, and the stub logs script exceptions that way, as
		// it does a SendMessage with no receiver. The final check therefore requires that none of
		// these occurred.
		System.IO.TextWriter stderr = System.Console.Error, errors = new System.IO.StringWriter ();
		System.Console.SetError (errors);
		// The ended lambdas capture hc, which is set again after each Load so that they read the
		// current level's hero.
		HeroController hc = null;
		bool Spawning () => L.camera.GetComponent<EnemySpawner> ().enabled;
		bool Success () => L.successDialog.activeSelf && Time.timeScale == 0;
		// Each sequence from a freshly loaded level: its tag, how long it plays and how it ends.
		var sequences = new (string tag, float seconds, System.Func<bool> ended)[] {
			("thiefcar", 3, Success), ("finaldesti", 4.3f, Success), ("male1", 3, Success), ("w2", 3, Success),
			("cube", 5, () => Spawning () && hc.joysticks.activeSelf && hc.pcam.activeSelf && !hc.Vcam.activeSelf && !hc.boy1.activeSelf && L.map.GetComponentsInChildren<Image> ().All (i => i.enabled)),
			("Gun", 1.5f, () => Spawning () && hc.boy1.activeSelf && !hc.boy2.activeSelf && hc.btns.activeSelf),
			("wd1", 3, () => hc.boy1.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("death") && !hc.boy2.activeSelf),
			("Video", 6, () => !hc.boy2.activeSelf && !hc.boy3.activeSelf && !hc.boy4.activeSelf),
			("axe", 2, () => !hc.newperson.activeSelf && !hc.boy1.activeSelf && hc.boy4.activeSelf && hc.gunpick.activeSelf && !hc.gunleft.activeSelf)
		};
		// Each sequence runs on a fresh level. It must not have ended 0.1 s before its time and
		// must have ended 0.1 s after: for "cube", not at 4.9 s but by 5.1 s.
		foreach (var (tag, seconds, ended) in sequences) {
			Load (4);
			hc = L.hero.GetComponent<HeroController> ();
			Do ("enter " + tag);
			Wait (seconds - 0.1f);
			Assert.False (ended (), tag);
			Wait (0.2f);
			Assert.True (ended (), tag);
		}
		Load (4);
		hc = L.hero.GetComponent<HeroController> ();
		// The remaining triggers run one after another on the same level, so each step starts from
		// the state the previous one left.
		Do ("enter wood2");
		Assert.True (hc.policecar1.activeSelf);
		Assert.False (hc.ambulance.activeSelf || hc.hummercar.GetComponent<BoxCollider> ().isTrigger || hc.carcamera.transform.GetChild (0).GetComponent<MapMarker> ().isActive);
		Do ("enter shop");
		Assert.True (hc.suitedman.GetComponent<Animation> ().IsPlaying ("talking"));
		Do ("enter lifebox");
		Assert.True (hc.suitedman.GetComponent<Animation> ().IsPlaying ("idle"));
		Assert.True (L.c2.activeSelf);
		Do ("enter incube");
		Assert.False (L.c2.activeSelf);
		Assert.True (L.raycube.activeSelf);
		// Inside the cube the rig sits at the hero plus (0, 2, -3). Leaving it restores the usual
		// offset of (0, 4, -8).
		Assert.Equal (L.hero.transform.position + new Vector3 (0, 2, -3), L.rig.transform.position);
		Do ("enter outcube");
		Assert.False (L.raycube.activeSelf);
		Assert.Equal (L.hero.transform.position + new Vector3 (0, 4, -8), L.rig.transform.position);
		Do ("enter heli");
		// The heli trigger removes the vehicle at once, and the success state follows within 0.5
		// s.
		Assert.True (L.vehicle == null);
		Assert.False (L.successDialog.activeSelf);
		Wait (0.5f);
		Assert.True (Success ());
		Assert.Equal ("", errors.ToString ());
		System.Console.SetError (stderr);
	}

	[Fact]
	public void BrokenDoorOpensTheWayForMoreZombies ()
	{
		Load (4);
		// Touching the door and then punching swaps the door for its broken version and hands
		// spawning to the second spawner.
		Do ("touch door", "punchBtn");
		Assert.Equal (0, Count ("DoorPieces"));
		Assert.True (L.brokenDoor.activeSelf);
		Assert.False (L.door.activeSelf);
		Assert.True (L.camera.GetComponent<EnemySpawner1> ().enabled);
		Assert.False (L.camera.GetComponent<EnemySpawner> ().enabled);
		Wait (3.1f);
		// By 3.1 s that spawner's single zombie stands at z 24.5–25, one active DoorPieces object
		// has appeared, and the broken door has risen above y 0.5.
		Assert.InRange (Object.FindObjectsOfType<EnemyController> ().Single ().transform.position.z, 24.5f, 25);
		Assert.Equal (1, Count ("DoorPieces"));
		Assert.True (L.brokenDoor.transform.position.y > 0.5f);
	}

	[Fact]
	public void GunFiresOneMissileToTheTargetAndTheSixthKills ()
	{
		Load (4);
		GameObject zombie = Zombie (0, 6, true);
		// This static counter keeps its value across loads, so it is reset here.
		TimeController.enemyCounter = 0;
		Do ("Btn_Fire");
		Assert.Equal (1, Count ("Missile"));
		// One missile is fired, aimed at (0, 1, 5.5) in front of the still zombie at z 6, with one
		// gun sound.
		Assert.Equal (new Vector3 (0, 1, 5.5f), destroyOnCollision.targetPoint);
		Assert.Single (L.gun.GetComponent<AudioSource> ().played);
		Program.Step ();
		Assert.Equal (1, Count ("Missile"));
		Transform stages = zombie.transform.GetChild (0);
		// After the hit, the first stage renderer under the zombie has a material named "Spent"
		// and the second has no material.
		Assert.Equal ("Spent", stages.GetChild (0).GetComponent<MeshRenderer> ().material.name);
		Assert.Null (stages.GetChild (1).GetComponent<MeshRenderer> ().material);
		Assert.True (fireController1.isReacting);
		Wait (0.3f);
		Assert.Equal (0, Count ("Missile"));
		Assert.False (fireController1.firecon);
		// These are five more shots, each followed by 0.1 s. With the first shot that makes six,
		// and the sixth kills: both counters reach 1 and the life count reaches 0.
		for (int i = 0; i < 5; i++)
			Do ("Btn_Fire", "wait 0.1");
		Assert.Equal (1, HeroController.KilledEnemyCount);
		Assert.Equal (1, TimeController.enemyCounter);
		Assert.Equal (0, fireController1.enemyLifeCount);
		// The dead zombie has its stages hidden, its marker, collider and agent off, and every
		// behaviour disabled. It is destroyed within 2 s.
		Assert.False (stages.gameObject.activeSelf || zombie.GetComponent<MapMarker> ().isActive);
		Assert.False (zombie.GetComponent<BoxCollider> ().enabled || zombie.GetComponent<NavMeshAgent> ().enabled);
		var scripts = new System.Collections.Generic.List<Component> ();
		zombie.GetComponents (typeof (MonoBehaviour), scripts);
		Assert.All (scripts, b => Assert.False (((MonoBehaviour)b).enabled));
		Wait (2);
		Assert.True (zombie == null);
	}

	[Theory]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	[InlineData (5)]
	[InlineData (6)]
	[InlineData (7)]
	[InlineData (8)]
	[InlineData (9)]
	[InlineData (20)]
	public void GunmanFiresInRangeAndWalksOutOfIt (int type)
	{
		Load (4);
		Object.Destroy (L.gunman);
		// Two gunmen of the same type are made, one with 24 and one with 60. The single
		// EnemyMissile shows that only the first fires.
		GameObject gunman = L.Gunman (type, 24);
		L.Gunman (type, 60);
		Program.Step ();
		Assert.Equal (1, Count ("EnemyMissile"));
		Assert.False (gunman.GetComponent<charterscript3> ().enabled);
		Assert.True (gunman.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("hit"));
		Assert.Equal ("enemy shot", gunman.GetComponent<AudioSource> ().played.Single ().name);
		Vector3 shot = Named ("EnemyMissile").position;
		Program.Step ();
		// The missile moves 2 units in one step, compared to three decimals.
		Assert.Equal (2, Vector3.Distance (shot, Named ("EnemyMissile").position), 3);
		Wait (2.7f);
		// The second shot comes between 2.7 and 2.9 s after the step that follows the first.
		Assert.Single (gunman.GetComponent<AudioSource> ().played);
		Wait (0.2f);
		Assert.Equal (2, gunman.GetComponent<AudioSource> ().played.Count);

		// Moving the hero to x -10 takes it out of range. The gunman starts walking again, and
		// within 0.5 s it is below x 23.5.
		L.hero.transform.position = new Vector3 (-10, 0, 0);
		Program.Step ();
		Assert.True (gunman.GetComponent<charterscript3> ().enabled);
		Assert.True (gunman.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("walk"));
		Wait (0.5f);
		Assert.True (gunman.transform.position.x < 23.5f);

		TimeController.playerMinHealt = 1;
		gunman.SendMessage ("OnTriggerEnter", L.hero.GetComponent<Collider> ());
		// A hit drops the static health from 1 to 0.98, compared to four decimals. It also hides
		// the aim for less than 0.2 s.
		Assert.Equal (0.98f, TimeController.playerMinHealt, 4);
		Assert.True (L.hero.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("react"));
		Assert.False (L.aim.GetComponent<LineRenderer> ().enabled || L.aim.GetComponent<TargetDefiner1> ().enabled);
		Wait (0.2f);
		Assert.True (L.aim.GetComponent<LineRenderer> ().enabled && L.aim.GetComponent<TargetDefiner1> ().enabled);
	}

	[Fact]
	public void CloseFightKillsTheNearestEnemyOnTheThirdPunch ()
	{
		Load (4);
		// With no enemy near, a punch only plays the animation, and the static life count stays at
		// 0.
		Do ("btn_Punch");
		Assert.Equal (0, enemyDetector.enemyLifeCount);
		Assert.True (L.hero.GetComponent<Animation> ().IsPlaying ("attack2"));
		Do ("touch thug", "wait 1.5");
		Assert.False (L.thug.GetComponent<Animation> ().IsPlaying ("attack1"));
		Transform body = L.thug.transform.GetChild (0);
		// Punches that come after a wait take a part off the thug's body, and the third such punch
		// hides the body. A punch straight after another one changes nothing.
		Do ("btn_Punch");
		Assert.False (body.GetChild (1).gameObject.activeSelf);
		Wait (0.2f);
		Assert.True (L.thug.GetComponent<Animation> ().IsPlaying ("hit"));
		Do ("wait 2", "btn_Punch");
		Assert.False (body.GetChild (2).gameObject.activeSelf);
		Assert.True (body.gameObject.activeSelf);
		Do ("btn_Punch");
		Assert.True (body.gameObject.activeSelf);
		Do ("wait 2.2", "btn_Punch");
		Assert.False (body.gameObject.activeSelf);
		// The kill retags the thug "Done" and raises the static enemy counter to 1.
		Assert.Equal ("Done", L.thug.tag);
		Assert.Equal (1, enemyDetector.enemyCounter);
		// Once the hero is moved to the origin, the death animation plays within 0.1 s. The thug
		// is destroyed 2 s later and punching is allowed again.
		L.hero.transform.position = Vector3.zero;
		Wait (0.1f);
		Assert.True (L.thug.GetComponent<Animation> ().IsPlaying ("death"));
		Wait (2);
		Assert.True (L.thug == null);
		Assert.True (enemyDetector.canPunch);
	}

	[Fact]
	public void CloseFightEnemyStrikesBackInLevelThree ()
	{
		Load (3);
		Image bar = Object.FindObjectsOfType<bar2> ().Single ().bar;
		// On level 3 the thug fights back. By 0.5 s the health flag is on and the bar is below
		// full. By 1.1 s the thug attacks with one detector sound, and by 1.4 s the hero is hit.
		Do ("touch thug", "wait 0.5");
		Assert.True (bar2.playerHealth);
		Assert.True (bar.fillAmount < 1);
		Wait (0.6f);
		Assert.True (L.thug.GetComponent<Animation> ().IsPlaying ("attack1"));
		Assert.Single (L.detector.GetComponent<AudioSource> ().played);
		Wait (0.3f);
		Assert.True (L.hero.GetComponent<Animation> ().IsPlaying ("hit"));
		// A punch after a further 2.1 s clears the health flag. The thug attacks again within 3.3
		// s.
		Do ("wait 2.1", "btn_Punch");
		Assert.False (bar2.playerHealth);
		Wait (3.3f);
		Assert.True (L.thug.GetComponent<Animation> ().IsPlaying ("attack1"));
	}

	[Theory]
	[InlineData ("lvlStart1", false)]
	[InlineData ("lvlStart2", false)]
	[InlineData ("lvlStart1", true)]
	[InlineData ("lvlStart2", true)]
	public void ClockOrHealthOutFailsTheLevel (string script, bool timeOut)
	{
		Load (12, script);
		Do ("Btn_Play");
		GameObject house = Field ("newposition"), witness = Field ("newposition2"), fake = Field ("enemyFake");
		// Setting the clock to 1 makes it run out within the 1.1 s wait. Zero health fails the
		// level within 0.2 s.
		if (timeOut)
			L.camera.GetComponent<TimeController> ().time = 1;
		else
			TimeController.playerMinHealt = 0;
		Wait (timeOut ? 1.1f : 0.2f);
		Assert.False (L.btns.activeSelf || L.rig.GetComponent<CameraFollow> ().follow);
		Assert.False (L.map.GetComponentInChildren<MapCanvasController> ().enabled);
		// Only a timeout adds a Rigidbody to the house, unparents and kills the witness, and
		// leaves one Blast. Only a health failure kills the fake enemy.
		Assert.Equal (timeOut, house.GetComponent<Rigidbody> () != null);
		Assert.Equal (timeOut, witness.transform.parent == null && witness.GetComponent<Animation> ().IsPlaying ("death"));
		Assert.Equal (timeOut, Count ("Blast") == 1);
		Assert.Equal (!timeOut, fake.transform.GetChild (0).GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("death"));
		// The failed dialog appears between 5.0 and 5.2 s on a timeout, and between 3.0 and 3.2 s
		// on a health failure.
		Wait (timeOut ? 3.9f : 2.8f);
		Assert.False (L.failedDialog.activeSelf);
		Wait (0.2f);
		Assert.True (L.failedDialog.activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PropsSpinWalkAndSpawn ()
	{
		Load (4);
		Transform traffic = GameObject.FindWithTag ("traffic").transform, fan = Named ("Fan"), fan1 = Named ("Fan1");
		float start = traffic.position.z;
		EnemySpawner spawner = L.camera.GetComponent<EnemySpawner> ();
		// The spawner is set to three zombies, one each second, and enabled directly.
		spawner.count = 3;
		spawner.interval = 1;
		spawner.enabled = true;
		Wait (0.5f);
		// 1500 degrees a second through the load's frame and half a second.
		Assert.Equal (775, fan.localEulerAngles.y, 1);
		// 1500 × (1/60 + 0.5) = 25 + 750 = 775. Angles are not wrapped, so the value reads 775
		// rather than 55.
		Assert.Equal (775, fan1.localEulerAngles.z, 1);
		for (int i = 0; i < 4; i++)
			Assert.Equal (775, traffic.GetChild (i).localEulerAngles.y, 1);
		// The start position is read after the load, so the car covers 1 unit during the 0.5 s
		// wait.
		Assert.Equal (start + 1, traffic.position.z, 3);
		Assert.Equal (0, traffic.eulerAngles.y);
		Wait (0.6f);
		// One zombie exists at 1.1 s and three at 11.1 s. By then the car has turned to a yaw of
		// 180 and reached z 17–19.
		Assert.Single (Object.FindObjectsOfType<EnemyController> ());
		Wait (10);
		Assert.Equal (180, traffic.eulerAngles.y, 3);
		Assert.InRange (traffic.position.z, 17, 19);
		Assert.Equal (3, Object.FindObjectsOfType<EnemyController> ().Length);

		Do ("touch things", "wait 0.5");
		// After touching "things" and waiting 0.5 s, the object is about 2 units from the hero,
		// compared to one decimal.
		Assert.Equal (2, Vector3.Distance (L.things.transform.position, L.hero.transform.position), 1);
	}
}
