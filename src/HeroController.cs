/*
 * Drives the hero's melee combat, level events and the end-of-level flow. Each frame Update checks
 * the kill count against a per-scene target and starts LevelComplete when it is met. It also
 * rescans the "Enemy" and "BEnemy" tags, drains the health held by herohealth on the MainCamera
 * for each enemy attacking in range, and puts the hero into the dead state when herohealth.lifeEnd
 * is set. The button handlers use the arrays Update filled to turn the hero toward a nearby enemy,
 * and they switch on one limb hitbox. Tag-based collision and trigger callbacks start scripted
 * sequences, many of which end in a timed coroutine that shows GameDialogs.Dia_Success and freezes
 * the game with Time.timeScale = 0. The static flags and counters are shared with other scripts
 * and are reset in Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Collections.Generic;

public class HeroController : MonoBehaviour
{
	/// <summary>
	/// Set to true by every attack and fly handler and reset to false in Start; nothing in this
	/// class sets it back to false during play.
	/// </summary>
	public static bool aniControl = false;
	public List<GameObject> cars = new List<GameObject>(); 
	public GameObject player;
	Animator animator;
	/// <summary>
	/// Rebuilt every Update from the "Enemy" tag. The attack handlers iterate it, so it holds the
	/// previous frame's snapshot, and it stays null until Update has run once.
	/// </summary>
	GameObject[] enemies;
	/// <summary>
	/// Same as enemies but for the "BEnemy" tag. Both arrays are handled by identical loops.
	/// </summary>
	GameObject[] benemies;
	/// <summary>
	/// Each of the four limb objects needs a CapsuleCollider used as a hitbox and an AudioSource
	/// for the swing sound. Each handler leaves exactly the colliders it chose enabled, and they
	/// stay that way until another handler switches them.
	/// </summary>
	public GameObject rightpunch;
	public GameObject leftpunch;
	public GameObject rightkick;
	public GameObject leftkick;
	public GameObject Pcar;
	public GameObject dummycar;
	public GameObject Pcam1;
	public GameObject carcam2;
	public GameObject Ccontrol;
	public GameObject Pcontrol;
	public GameObject joy;
	public GameObject c1;
	public GameObject c2;
	public Text KilledEnemies;
	public Text CashEarned;
	public Text BombMessage;
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start zeroes it and Update compares it
	/// against the scene's kill target.
	/// </summary>
	public static int KilledEnemyCount;
	/// <summary>
	/// Raised by 100 for each "Cash" object the CharacterController touches; zeroed in Start.
	/// </summary>
	public static int TotalCash;
	public AudioClip punchsound;
	public AudioClip hitsound;
	public AudioClip cashcollection;
	/// <summary>
	/// Its children 0 to 7 are switched individually. Child 6 is the only one shown while flying
	/// and the only one hidden on landing, so this object needs at least eight children in that
	/// order.
	/// </summary>
	public GameObject btns;
	public GameObject pasuebtn;
	public GameObject joysticks;
	public GameObject cashbar;
	public GameObject helijoy1;
	public GameObject helijoy2;
	public GameObject helibtn;

	public GameObject bloodparticles;
	public GameObject particlepositionpunch1;
	public GameObject particlepositionpunch2;
	public GameObject particlepositionkick1;
	public GameObject particlepositionkick2;
	public GameObject currentparticles;
	public GameObject currentparticles2;

	public GameObject raycube;

	public GameObject gunpick;
	public GameObject gunleft;
	public GameObject gundestination;
	public GameObject gunposition;

	public static bool gunwalk;
	public static bool helionground;

	public GameObject cashdestination;

	public GameObject deadgunman;

	public GameObject destinationpoint;
	public GameObject destinationpoint2;
	public GameObject destinationpoint3;

	Ray ray;

	public GameObject newhummer;
	public GameObject newperson;
	public string carname;
	Vector3 frontoffSets;
	RaycastHit hit;

	public GameObject redcar;
	public GameObject greencar;
	public GameObject redracercar;
	public GameObject yellowcar;
	public GameObject hummercar;
	public GameObject whitecar;
	public GameObject ambulance;
	public GameObject policecar1;

	public GameObject redcardummy;
	public GameObject greencardummy;
	public GameObject redracercardummy;
	public GameObject yellowcardummy;
	public GameObject hummercardummy;
	public GameObject whitecardummy;
	public GameObject ambulancedummy;
	public GameObject policecar1dummy;

	public GameObject vehicle;

	public GameObject carcamera;
	public GameObject carcontrols;
	public GameObject secondplayerdummy;
	public GameObject dummycarnew;
	public GameObject dummyredcar;
	public GameObject dummyredcarlvlcomplete;
	public static int carcount;

	public int gunmanlife;

	public static bool ispointing;
	public static bool iseyeslaser;
	public static bool isHoldWalk;
	public static bool isBomb;
	public static bool isBombmessage;


	public GameObject newhelicopterdummy;
	public static bool islevelcomplete;


	public GameObject[] gunenemy;

	/// <summary>
	/// Needs a TargetDefiner component and two children, at index 0 and 1, with a LineRenderer
	/// each; B_Fire switches them on and Laseroff switches them off.
	/// </summary>
	public GameObject EyeLasers;

	public GameObject plane;
	public GameObject gard;
	public GameObject suitedman;
	public GameObject cam1;
	public GameObject life;
	public GameObject paused;
	public GameObject boy1;
	public GameObject boy2;
	public GameObject boy3;
	public GameObject boy4;
	public GameObject Vcam;
	public GameObject pcam;
	/// <summary>
	/// The code reaches four Image components through fixed child paths (0, 0/0, 0/0/1, 0/1), so
	/// reordering this hierarchy changes which images are hidden.
	/// </summary>
	public GameObject map;
	public GameObject cube;
	public GameObject maincam;

	public GameObject doordamge;
	public GameObject realdoor;
	public GameObject bscreen;
	/// <summary>
	/// Cycles 0, 1, 0 in CamChange, so successive calls alternate between two camera messages.
	/// </summary>
	public static int camchangecount;

	/// <summary>
	/// True from Fly_Girl until the CharacterController touches a "ground" collider, where the
	/// flight UI is reverted.
	/// </summary>
	public static bool isFlying;
	public static bool indoor;
	public static bool outdoor;

	public static int Carcounter;
	/// <summary>
	/// Static fields outlive a scene reload, so every shared flag and counter is reset here;
	/// otherwise a restarted level would inherit the previous run's kills, cash or bomb state.
	/// </summary>
	void Start ()
	{
		isBombmessage = false;
		isHoldWalk = false;
		camchangecount = 0;
		iseyeslaser = false;
		ispointing = true;
		helionground = false;
		gunwalk = false;
		KilledEnemyCount = 0;
		TotalCash = 0;
		carcount = 0;
		aniControl = false;
		animator = GetComponent<Animator> ();
		islevelcomplete = false;
		isBomb = false;
		isFlying = false;
	}

	void Update ()
	{
		// Application.loadedLevel is the build index of the loaded scene, and each index has its
		// own kill target. For example, scene 4 needs 15 kills and scene 16 needs 40. Indices
		// without a check, such as 14, never finish through this path. The hero is forced out of
		// the react animation into idle before the completion coroutine starts.
		if (Application.loadedLevel == 3 && KilledEnemyCount >= 10) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 4 && KilledEnemyCount >= 15) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 5 && KilledEnemyCount >= 10) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 6 && KilledEnemyCount >= 15) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 7 && KilledEnemyCount >= 17) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 8 && KilledEnemyCount >= 20) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 9 && KilledEnemyCount >= 20) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 10 && KilledEnemyCount >= 25) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 11 && KilledEnemyCount >= 27) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 12 && KilledEnemyCount >= 25) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 13 && KilledEnemyCount >= 35) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 15 && KilledEnemyCount >= 30) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		if (Application.loadedLevel == 16 && KilledEnemyCount >= 40) {
			transform.GetComponent<Animator> ().SetBool ("isReact", false);
			transform.GetComponent<Animator> ().SetBool ("isidle", true);
			StartCoroutine ("LevelComplete");
		}

		// Refreshed every frame, so the counter reflects changes made by any script.
		KilledEnemies.text = KilledEnemyCount.ToString ();


		// FindGameObjectsWithTag returns only active objects, so disabled enemies are neither
		// damaged nor targeted.
		enemies = GameObject.FindGameObjectsWithTag ("Enemy");

		benemies = GameObject.FindGameObjectsWithTag ("BEnemy");
	
		foreach (GameObject Enem in enemies) {
			// An enemy counts as in range when its distance to the hero is at most its own
			// NavMeshAgent stoppingDistance, so every tagged enemy needs a NavMeshAgent.
			if (Vector3.Distance (Enem.transform.position, transform.position) <= Enem.GetComponent<NavMeshAgent> ().stoppingDistance) {
			
				// Only an enemy whose layer-0 animator state is named "attack" hurts the hero.
				// Each such enemy subtracts 0.005 per second from lifecount, so two attackers
				// subtract 0.01 per second, and enabling the AudioSource on the enemy's child 1
				// starts its attack sound.
				if (Enem.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("attack") && Enem != null) {
					print ("Print React");
					transform.GetComponent<Animator> ().SetBool ("isReact", true); 
					transform.GetComponent<Animator> ().SetBool ("isidle", false); 
					GameObject.FindWithTag ("MainCamera").GetComponent<herohealth> ().lifecount -= 0.005f * Time.deltaTime;
					Enem.transform.GetChild (1).GetComponent<AudioSource> ().enabled = true;
					transform.GetComponent<Animator> ().SetBool ("isidle", false); 
					Enem.GetComponent<Animator> ().SetBool ("isRunning", false);
				}
			}

			// The hero dies only when herohealth.lifeEnd is true, lifecount is at least 50 and
			// this enemy is in its "attack" state; distance is not checked here.
			if (GameObject.FindWithTag ("MainCamera").GetComponent<herohealth> ().lifecount >= 50) {
				if (Enem.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("attack") && herohealth.lifeEnd == true) {
					// Changing the tag means anything that later searches by the hero's old tag no
					// longer finds it. Disabling the CapsuleCollider and CharacterController stops
					// further hits and movement, and child 4 must carry the LineRenderer being
					// switched off.
					transform.tag = "playerdead";
					transform.GetComponent<Animator> ().SetBool ("isDead", true); 
					transform.GetComponent<Animator> ().SetBool ("isReact", false); 
					transform.GetComponent<Animator> ().SetBool ("isidle", false);
					transform.GetComponent<CapsuleCollider> ().enabled = false;
					transform.GetComponent<CharacterController> ().enabled = false;
					transform.GetChild (4).gameObject.GetComponent<LineRenderer>().enabled = false;

					// The enemy that landed the final blow is sent back to idle with its movement
					// and attack flags cleared.
					Enem.GetComponent<Animator> ().Play ("idle");
					Enem.GetComponent<Animator> ().SetBool ("isAttack1", false);
					Enem.GetComponent<Animator> ().SetBool ("isRunning", false);
					Enem.GetComponent<Animator> ().SetBool ("isWalking", false);
				}
			}


		}

		// Mirrors the Enemy loop above for "BEnemy" objects, with the same range, damage and death
		// rules.
		foreach (GameObject BEnem in benemies) {
			if (Vector3.Distance (BEnem.transform.position, transform.position) <= BEnem.GetComponent<NavMeshAgent> ().stoppingDistance) {

				if (BEnem.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("attack") && BEnem != null) {
					print ("Print React");
					transform.GetComponent<Animator> ().SetBool ("isReact", true); 
					transform.GetComponent<Animator> ().SetBool ("isidle", false); 
					GameObject.FindWithTag ("MainCamera").GetComponent<herohealth> ().lifecount -= 0.005f * Time.deltaTime;
					BEnem.transform.GetChild (1).GetComponent<AudioSource> ().enabled = true;
					transform.GetComponent<Animator> ().SetBool ("isidle", false); 
					BEnem.GetComponent<Animator> ().SetBool ("isRunning", false);
				}
			}

			if (GameObject.FindWithTag ("MainCamera").GetComponent<herohealth> ().lifecount >= 50) {
				if (BEnem.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("attack") && herohealth.lifeEnd == true) {
					transform.tag = "playerdead";
					transform.GetComponent<Animator> ().SetBool ("isDead", true); 
					transform.GetComponent<Animator> ().SetBool ("isReact", false); 
					transform.GetComponent<Animator> ().SetBool ("isidle", false);
					transform.GetComponent<CapsuleCollider> ().enabled = false;
					transform.GetComponent<CharacterController> ().enabled = false;
					transform.GetChild (4).gameObject.GetComponent<LineRenderer>().enabled = false;
					BEnem.GetComponent<Animator> ().Play ("idle");
					BEnem.GetComponent<Animator> ().SetBool ("isAttack1", false);
					BEnem.GetComponent<Animator> ().SetBool ("isRunning", false);
					BEnem.GetComponent<Animator> ().SetBool ("isWalking", false);
				}
			}


		}

		// Copies the static EnemyController.bloodscreen flag onto the blood overlay each frame.
		if (EnemyController.bloodscreen == true) {
			bscreen.SetActive (true);
		}
		if (EnemyController.bloodscreen == false) {
			bscreen.SetActive (false);
		}
	}

	/// <summary>
	/// Plays "punch" and turns the hero toward any enemy in range. When several are in range, each
	/// LookAt overrides the last, so the last in-range enemy in array order wins. The 0.15 drop in
	/// y tilts the aim slightly downward. Only the right-punch hitbox is enabled.
	/// </summary>
	void punchBtn()
	{
		aniControl = true;
		transform.GetComponent<Animator> ().Play ("punch");
		transform.GetComponent<Animator> ().SetBool ("isReact", false);
		foreach (GameObject Enem in enemies) {
			if (Vector3.Distance (Enem.transform.position, transform.position) <= Enem.GetComponent<NavMeshAgent> ().stoppingDistance && Enem != null) {
				transform.LookAt (new Vector3 (Enem.transform.position.x, Enem.transform.position.y - 0.15f, Enem.transform.position.z));
				print ("My name");
			}
		}

		foreach (GameObject BEnem in benemies) {
			if (Vector3.Distance (BEnem.transform.position, transform.position) <= BEnem.GetComponent<NavMeshAgent> ().stoppingDistance && BEnem != null) {
				transform.LookAt (new Vector3 (BEnem.transform.position.x, BEnem.transform.position.y - 0.15f, BEnem.transform.position.z));
				print ("My name");
			}
		}
		rightpunch.GetComponent<CapsuleCollider> ().enabled = true;

		leftpunch.GetComponent<CapsuleCollider> ().enabled = false;

		rightkick.GetComponent<CapsuleCollider> ().enabled = false;

		leftkick.GetComponent<CapsuleCollider> ().enabled = false;
		rightpunch.GetComponent<AudioSource> ().PlayOneShot (punchsound);

	}

	/// <summary>
	/// Same targeting as punchBtn, but it plays "attack1" and arms only the left-punch hitbox.
	/// </summary>
	void punchBtn2()
	{
		aniControl = true;
		transform.GetComponent<Animator> ().Play ("attack1");
		transform.GetComponent<Animator> ().SetBool ("isReact", false);
		foreach (GameObject Enem in enemies) {
			if (Vector3.Distance (Enem.transform.position, transform.position) <= Enem.GetComponent<NavMeshAgent> ().stoppingDistance && Enem != null) {
				transform.LookAt (new Vector3 (Enem.transform.position.x, Enem.transform.position.y - 0.15f, Enem.transform.position.z));
			}
		}

		foreach (GameObject BEnem in benemies) {
			if (Vector3.Distance (BEnem.transform.position, transform.position) <= BEnem.GetComponent<NavMeshAgent> ().stoppingDistance && BEnem != null) {
				transform.LookAt (new Vector3 (BEnem.transform.position.x, BEnem.transform.position.y - 0.15f, BEnem.transform.position.z));
			}
		}

		leftpunch.GetComponent<CapsuleCollider> ().enabled = true;
		rightpunch.GetComponent<CapsuleCollider> ().enabled = false;
		rightkick.GetComponent<CapsuleCollider> ().enabled = false;

		leftpunch.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		leftkick.GetComponent<CapsuleCollider> ().enabled = false;
	}

	/// <summary>
	/// Same targeting as punchBtn, but it plays "attack2" and arms only the right-kick hitbox.
	/// </summary>
	void kickBtn()
	{
		aniControl = true;
		transform.GetComponent<Animator> ().Play ("attack2");
		transform.GetComponent<Animator> ().SetBool ("isReact", false);
		foreach (GameObject Enem in enemies) {
			if (Vector3.Distance (Enem.transform.position, transform.position) <= Enem.GetComponent<NavMeshAgent> ().stoppingDistance && Enem != null) {

				transform.LookAt (new Vector3 (Enem.transform.position.x, Enem.transform.position.y - 0.15f, Enem.transform.position.z));
			}
		}

		foreach (GameObject BEnem in benemies) {
			if (Vector3.Distance (BEnem.transform.position, transform.position) <= BEnem.GetComponent<NavMeshAgent> ().stoppingDistance && BEnem != null) {

				transform.LookAt (new Vector3 (BEnem.transform.position.x, BEnem.transform.position.y - 0.15f, BEnem.transform.position.z));
			}
		}

		leftpunch.GetComponent<CapsuleCollider> ().enabled = false;
		rightpunch.GetComponent<CapsuleCollider> ().enabled = false;

		rightkick.GetComponent<CapsuleCollider> ().enabled = true;
		rightkick.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		leftkick.GetComponent<CapsuleCollider> ().enabled = false;

	}

	/// <summary>
	/// Same targeting as punchBtn, but it plays "attack4" and arms only the left-kick hitbox.
	/// </summary>
	void kickBtn2()
	{
		aniControl = true;
		transform.GetComponent<Animator> ().Play ("attack4");
		transform.GetComponent<Animator> ().SetBool ("isReact", false);
		foreach (GameObject Enem in enemies) {
			if (Vector3.Distance (Enem.transform.position, transform.position) <= Enem.GetComponent<NavMeshAgent> ().stoppingDistance && Enem != null) {

				transform.LookAt (new Vector3 (Enem.transform.position.x, Enem.transform.position.y - 0.15f, Enem.transform.position.z));
			}
		}

		foreach (GameObject BEnem in benemies) {
			if (Vector3.Distance (BEnem.transform.position, transform.position) <= BEnem.GetComponent<NavMeshAgent> ().stoppingDistance && BEnem != null) {

				transform.LookAt (new Vector3 (BEnem.transform.position.x, BEnem.transform.position.y - 0.15f, BEnem.transform.position.z));
			}
		}

		leftpunch.GetComponent<CapsuleCollider> ().enabled = false;
		rightpunch.GetComponent<CapsuleCollider> ().enabled = false;
		rightkick.GetComponent<CapsuleCollider> ().enabled = false;

		leftkick.GetComponent<CapsuleCollider> ().enabled = true;
		leftkick.GetComponent<AudioSource> ().PlayOneShot (punchsound);

	}

	/// <summary>
	/// Animation only; it neither faces an enemy nor enables a hitbox.
	/// </summary>
	void Dogjump()
	{
		
		transform.GetComponent<Animator> ().Play ("attack2");
		transform.GetComponent<Animator> ().SetBool ("isReact", false);
	}

	/// <summary>
	/// Turns on the eye-laser targeting and both beams. Laseroff turns them off one second later,
	/// and iseyeslaser is true for that window. A second press within the second starts another
	/// coroutine, but the first one still switches the lasers off on its own schedule.
	/// </summary>
	void B_Fire()
	{
		aniControl = true;
		iseyeslaser = true;
		transform.GetComponent<Animator> ().Play ("idle");
		EyeLasers.GetComponent<TargetDefiner> ().enabled = true;
		EyeLasers.transform.GetChild (0).gameObject.GetComponent<LineRenderer> ().enabled = true;
		EyeLasers.transform.GetChild (1).gameObject.GetComponent<LineRenderer> ().enabled = true;
		StartCoroutine ("Laseroff");
	}

	/// <summary>
	/// Faces the nearest-in-list enemy like the other attacks, then arms both kick hitboxes at
	/// once, the only handler that enables two.
	/// </summary>
	void Fly()
	{
		aniControl = true;
		transform.GetComponent<Animator> ().Play ("Fly");
		foreach (GameObject Enem in enemies) {
			if (Vector3.Distance (Enem.transform.position, transform.position) <= Enem.GetComponent<NavMeshAgent> ().stoppingDistance && Enem != null) {

				transform.LookAt (new Vector3 (Enem.transform.position.x, Enem.transform.position.y - 0.15f, Enem.transform.position.z));
			}
		}
		foreach (GameObject BEnem in benemies) {
			if (Vector3.Distance (BEnem.transform.position, transform.position) <= BEnem.GetComponent<NavMeshAgent> ().stoppingDistance && BEnem != null) {

				transform.LookAt (new Vector3 (BEnem.transform.position.x, BEnem.transform.position.y - 0.15f, BEnem.transform.position.z));
			}
		}

		leftpunch.GetComponent<CapsuleCollider> ().enabled = false;

		rightpunch.GetComponent<CapsuleCollider> ().enabled = false;
		rightkick.GetComponent<CapsuleCollider> ().enabled = true;
		leftkick.GetComponent<CapsuleCollider> ().enabled = true;
		leftkick.GetComponent<AudioSource> ().PlayOneShot (punchsound);

	}



	/// <summary>
	/// Lifts the hero 10 units and tells the object tagged "maincamera2" and its parents
	/// (SendMessageUpwards) to run f_herofly. It then swaps the control set to the flight layout:
	/// only button child 6 and the cash bar are shown. The landing branch in
	/// OnControllerColliderHit undoes exactly these toggles.
	/// </summary>
	void Fly_Girl()
	{
		aniControl = true;
		isFlying = true;
		transform.GetComponent<Animator> ().Play ("Flying Mode");
		GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("f_herofly");
		transform.position = new Vector3 (transform.position.x, transform.position.y + 10, transform.position.z); 
		btns.transform.GetChild (0).gameObject.SetActive (false);
		btns.transform.GetChild (1).gameObject.SetActive (false);
		btns.transform.GetChild (2).gameObject.SetActive (false);
		btns.transform.GetChild (3).gameObject.SetActive (false);
		btns.transform.GetChild (4).gameObject.SetActive (false);
		btns.transform.GetChild (5).gameObject.SetActive (false);
		btns.transform.GetChild (6).gameObject.SetActive (true);
		btns.transform.GetChild (7).gameObject.SetActive (false);
		cashbar.SetActive (true);

	}



	void axeattack1()
	{
		transform.GetComponent<Animator> ().Play ("punch");
		transform.GetComponent<Animator> ().SetBool ("isReact", false);
	}

	/// <summary>
	/// Plays the same "punch" animation as axeattack1, then startaxe forces idle after 1.8 seconds.
	/// </summary>
	void axeattack2()
	{
		transform.GetComponent<Animator> ().Play ("punch");
		transform.GetComponent<Animator> ().SetBool ("isReact", false);
		StartCoroutine ("startaxe");
	}





	/// <summary>
	/// The counter alternates the message sent to the "maincamera2" object. The first call sends
	/// herostate and the second sends heromove and resets the counter, so the calls go 1, 2→0, 1,
	/// and so on.
	/// </summary>
	void CamChange()
	{
		camchangecount += 1;
		if (camchangecount == 1) {
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("herostate");
		}
		if (camchangecount == 2) {
			camchangecount = 0;
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("heromove");
		}

	}



	void OnCollisionEnter (Collision hit)
	{
		// && binds tighter than ||, so this reads as an Enemy or a BEnemy hit while the hero's
		// current layer-0 state has the "Action" tag. GetComponentInParent also finds an Animator
		// on this object itself. The hit object must have an Animator, an AudioSource and an
		// EnemyController.
		if (hit.collider.tag == "Enemy" && GetComponentInParent<Animator> ().GetCurrentAnimatorStateInfo (0).IsTag ("Action") || hit.collider.tag == "BEnemy" && GetComponentInParent<Animator> ().GetCurrentAnimatorStateInfo (0).IsTag ("Action")) {
			print ("Hit with " + hit.collider.name);
			hit.collider.gameObject.GetComponent<Animator> ().Play ("hit");
			hit.gameObject.GetComponent<AudioSource> ().PlayOneShot (hitsound);
			// One life point per collision contact, not per attack.
			hit.gameObject.GetComponent<EnemyController> ().enemylifecount -= 1;
			// The enemy's own blood prefab is spawned 1 unit above its pivot and destroyed after 1
			// second.
			GameObject hitblood1 = Instantiate (hit.gameObject.GetComponent<EnemyController> ().bloodparticles, new Vector3 (hit.transform.position.x, hit.transform.position.y + 1, hit.transform.position.z), hit.transform.rotation);
			Destroy (hitblood1, 1f);


		}

		// Replaces the intact door with its damaged version and enables EnemySpawner1 on the
		// MainCamera, so hitting a door starts that spawner.
		if (hit.gameObject.tag == "door") {
			doordamge.SetActive (true);
			realdoor.SetActive (false);
			GameObject.FindWithTag ("MainCamera").GetComponent<EnemySpawner1> ().enabled = true;
		}


	}

	void OnCollisionExit (Collision hit)
	{
		// Leaving contact with any enemy disables the hero's own CapsuleCollider, not an enemy's.
		if (hit.collider.tag == "Enemy" || hit.collider.tag == "BEnemy") {
			print ("Hit with " + hit.collider.name);
			transform.GetComponent<CapsuleCollider> ().enabled = false;

		}
	}



	/// <summary>
	/// Runs when the CharacterController moves into a collider. The tag branches are independent
	/// ifs, so a collider with one tag runs only its own branch.
	/// </summary>
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		if (hit.collider.tag == "Cash") {
			hit.collider.gameObject.GetComponent<AudioSource> ().PlayOneShot (cashcollection);
			Destroy (hit.collider.gameObject);
			// Each cash pickup adds a fixed 100.
			TotalCash += 100;
		}

		if (hit.collider.tag == "traffic") {
			// Touching a "traffic" object disables its CharterScript.
			hit.gameObject.GetComponent<CharterScript> ().enabled = false;
		}

		if (hit.collider.tag == "chair") {
			isBomb = true;
		}

		// Landing applies only while isFlying is set. It restores the ground button layout (all
		// children but 6 shown), hides the cash bar, returns to idle and sends SetTar2 to the
		// camera object.
		if (hit.collider.tag == "ground" && isFlying == true) {
			isFlying = false;
			btns.transform.GetChild (0).gameObject.SetActive (true);
			btns.transform.GetChild (1).gameObject.SetActive (true);
			btns.transform.GetChild (2).gameObject.SetActive (true);
			btns.transform.GetChild (3).gameObject.SetActive (true);
			btns.transform.GetChild (4).gameObject.SetActive (true);
			btns.transform.GetChild (5).gameObject.SetActive (true);
			btns.transform.GetChild (6).gameObject.SetActive (false);
			btns.transform.GetChild (7).gameObject.SetActive (true);
			cashbar.SetActive (false);
			transform.GetComponent<Animator> ().Play ("idle");
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("SetTar2");
		}

	}

	/// <summary>
	/// Each tag starts its own scripted step. Most hide controls and start a coroutine by string
	/// name, so renaming a coroutine breaks only at runtime.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag ("lifebox")) {
			c2.SetActive (true);
		}

		// The "incube" and "outcube" triggers are a pair: entering one shows raycube and sends
		// indoor to cam1, and the other hides it and sends outdoor.
		if (other.gameObject.CompareTag ("incube")) {
			raycube.SetActive (true);
			cam1.SendMessageUpwards ("indoor");
			Debug.Log ("In");
		}

		if (other.gameObject.CompareTag ("outcube")) {
			raycube.SetActive (false);
			cam1.SendMessageUpwards ("outdoor");
			Debug.Log ("Out");
		}

		if (other.gameObject.CompareTag ("shop")) {
			suitedman.GetComponent<Animation> ().Play ("talking");
		}

		// Hides the controls, retargets the car camera with SetTar4 and ends the level through
		// lvlcmplt three seconds later.
		if (other.gameObject.CompareTag ("thiefcar")) {
			btns.SetActive (false);
			joysticks.SetActive (false);
			carcamera.SendMessageUpwards ("SetTar4");
			player.GetComponent<Animator> ().Play ("Fly");

			StartCoroutine ("lvlcmplt");

		}

		// Hides the four minimap images, removes the current vehicle, swaps the dummy cars and
		// hands over to gophone, which ends the level about 4.3 seconds later.
		if (other.gameObject.CompareTag ("finaldesti")) {
			map.transform.GetChild (0).GetComponent<Image> ().enabled = false;
			map.transform.GetChild (0).GetChild (0).GetComponent<Image> ().enabled = false;
			map.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
			map.transform.GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
			Destroy (vehicle);
			player.GetComponent<Animator> ().Play ("Gun Left");
			c1.SetActive (true);

			btns.SetActive (false);
			joysticks.SetActive (false);
			pasuebtn.SetActive (false);
			dummycarnew.SetActive (true);
			dummyredcar.SetActive (false);
			StartCoroutine ("gophone");
		}

		// Starts a short cutscene: the view switches to Vcam, the HUD and map are hidden, and the
		// trigger cube disables itself so it fires once. lvlon reverses all of this five seconds
		// later.
		if (other.gameObject.CompareTag ("cube")) {
			player.GetComponent<Animator> ().Play ("idle");
			joysticks.SetActive (false);
			life.SetActive (false);
			paused.SetActive (false);
			cube.SetActive (false);
			hummercar.GetComponent<MapMarker> ().isActive = false;
			cube.GetComponent<BoxCollider> ().enabled = false;
			map.transform.GetChild (0).GetComponent<Image> ().enabled = false;
			map.transform.GetChild (0).GetChild (0).GetComponent<Image> ().enabled = false;
			map.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
			map.transform.GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
			Vcam.SetActive (true);		
			pcam.SetActive (false);
			boy1.GetComponent<Animator> ().Play ("sit talk");
			boy2.GetComponent<Animator> ().Play ("talk");
			boy3.GetComponent<Animator> ().Play ("idle");
			StartCoroutine ("lvlon");
		}

		// Activates the vehicle, makes the hummer's collider solid, hides the car camera's child 0
		// marker and swaps the ambulance for the police car.
		if (other.gameObject.CompareTag ("wood2")) {
			vehicle.SetActive (true);
			hummercar.GetComponent<BoxCollider> ().isTrigger = false;
			carcamera.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;
			carcamera.transform.GetChild (0).GetComponent<MapMarker> ().isActive = false;
			ambulance.SetActive (false);
			policecar1.SetActive (true);
		}


		// Stops boy1 and plays its death, then ends the level with timeup after 3 seconds.
		if (other.gameObject.CompareTag ("male1")) {
			joysticks.SetActive (false);
			boy1.GetComponent<CharterScript> ().enabled = false;
			boy1.GetComponent<Animator> ().Play ("death");
			player.GetComponent<Animator> ().Play ("Fly");

			StartCoroutine ("timeup");
		}

		// Sets the four boys running with their CharterScript on. boyhide removes boys 2 to 4
		// after 6 seconds and leaves boy1, whose map marker is turned on, still running.
		if (other.gameObject.CompareTag ("Video")) {
			Destroy (vehicle);
			gard.GetComponent<Animator> ().Play ("idle");
			boy1.GetComponent<CharterScript> ().enabled = true;
			boy1.GetComponent<MapMarker> ().isActive = true;
			boy1.GetComponent<Animator> ().Play ("run");
			boy2.GetComponent<CharterScript> ().enabled = true;
			boy2.GetComponent<Animator> ().Play ("run");
			boy3.GetComponent<CharterScript> ().enabled = true;
			boy3.GetComponent<Animator> ().Play ("run");
			boy4.GetComponent<CharterScript> ().enabled = true;
			boy4.GetComponent<Animator> ().Play ("run");
			StartCoroutine ("boyhide");
		}

		if (other.gameObject.CompareTag ("w2")) {
			player.GetComponent<Animator> ().Play ("idle");
			joysticks.SetActive (false);
			cam1.SetActive (true);
			StartCoroutine ("timeup");

		}

		// Starts boy1 walking and enables EnemySpawner on the MainCamera. newlvl then kills boy1
		// and hides boy2 after 3 seconds.
		if (other.gameObject.CompareTag ("wd1")) {
			boy1.GetComponent<CharterScript> ().enabled = true;
			boy1.GetComponent<Animator> ().Play ("walk");
			GameObject.FindWithTag ("MainCamera").GetComponent<EnemySpawner> ().enabled = true;
			StartCoroutine ("newlvl");
		}


		// Shows newperson during the pickup animation with the controls hidden; Gotoaxe restores
		// the controls after 2 seconds.
		if (other.gameObject.CompareTag ("axe")) {
			newperson.SetActive (true);
			btns.SetActive (false);
			joysticks.SetActive (false);
			player.GetComponent<Animator> ().Play ("Gun Pick");
			StartCoroutine ("Gotoaxe");
		}

		if (other.gameObject.CompareTag ("Gun")) {
			player.GetComponent<Animator> ().Play ("Gun Pick");
			vehicle.SetActive (false);
			vehicle.GetComponent<MapMarker> ().isActive = false;
			StartCoroutine ("golvl");

		}

		// Shows the buttons but not the joysticks, so only button input is available during the
		// 0.5 seconds before helistart freezes the game.
		if (other.gameObject.CompareTag ("heli")) {
			player.GetComponent<Animator> ().Play ("idle");
			Destroy (vehicle);
			btns.SetActive (true);
			joysticks.SetActive (false);
			pasuebtn.SetActive (false);
			StartCoroutine ("helistart");
		}
	}

	/// <summary>
	/// Reverses the "shop" and "lifebox" enter branches: the shopkeeper goes back to idle and c2 is
	/// hidden again.
	/// </summary>
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.CompareTag ("shop")) {
			suitedman.GetComponent<Animation> ().Play ("idle");
		}

		if (other.gameObject.CompareTag ("lifebox")) {
			c2.SetActive (false);
		}

	}




	/// <summary>
	/// Runs 3 seconds after the "wd1" trigger: boy1 stops and plays its death, and boy2 is hidden.
	/// </summary>
	IEnumerator newlvl()
	{
		yield return new WaitForSeconds (3f);
		boy1.GetComponent<CharterScript> ().enabled = false;
		boy1.GetComponent<Animator> ().Play ("death");

		boy2.SetActive (false);
	}

	/// <summary>
	/// Runs 1.5 seconds after the gun pickup. It starts enemy spawning, swaps boy2 for boy1 and
	/// shows the buttons again.
	/// </summary>
	IEnumerator golvl()
	{
		yield return new WaitForSeconds (1.5f);
		GameObject.FindWithTag ("MainCamera").GetComponent<EnemySpawner> ().enabled = true;
		boy1.SetActive (true);
		boy2.SetActive (false);
		btns.SetActive (true);
	}

	/// <summary>
	/// Freezes the game 0.5 seconds after the "heli" trigger. Because WaitForSeconds uses scaled
	/// time, a timeScale of 0 also stalls every other pending timed coroutine.
	/// </summary>
	IEnumerator helistart()
	{
		yield return new WaitForSeconds (0.5f);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
		Time.timeScale = 0f;
	}


	IEnumerator startaxe ()
	{
		
		yield return new WaitForSeconds (1.8f);
		player.GetComponent<Animator> ().Play ("idle");
	}

	/// <summary>
	/// Ends the axe pickup after 2 seconds: the controls return, the boy set changes from 1 and 2
	/// to 3 and 4, and the car camera is switched off.
	/// </summary>
	IEnumerator Gotoaxe ()
	{

		yield return new WaitForSeconds (2f);
		btns.SetActive (true);
		joysticks.SetActive (true);
		newperson.SetActive (false);
		boy1.SetActive (false);
		boy2.SetActive (false);
		boy3.SetActive (true);
		boy4.SetActive (true);
		carcamera.SetActive (false);
		gunpick.SetActive (true);
		gunleft.SetActive (false);

	}

	/// <summary>
	/// The timeline is 0.3 seconds to show newhummer, 1.3 seconds to show newperson, and 4.3
	/// seconds to hide both and open the success dialog.
	/// </summary>
	IEnumerator gophone ()
	{
		yield return new WaitForSeconds (0.3f);
			newhummer.SetActive (true);
		yield return new WaitForSeconds (1f);
		newperson.SetActive (true);

		yield return new WaitForSeconds (3f);
		newhummer.SetActive (false);
		newperson.SetActive (false);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Ends the "cube" cutscene 5 seconds after it starts. All four boys are hidden and the player
	/// camera, HUD, spawner and minimap images are restored in the reverse of the trigger branch.
	/// </summary>
	IEnumerator lvlon ()
	{
		yield return new WaitForSeconds (2f);
		boy4.GetComponent<Animator> ().Play ("talk");
		yield return new WaitForSeconds (3f);
			boy1.SetActive (false);
			boy2.SetActive (false);
			boy3.SetActive (false);
			boy4.SetActive (false);
			Vcam.SetActive (false);		
			pcam.SetActive (true);
			life.SetActive (true);
		    joysticks.SetActive (true);
			paused.SetActive (true);
			btns.SetActive (true);
			maincam.GetComponent<EnemySpawner> ().enabled = true;
			map.transform.GetChild (0).GetComponent<Image> ().enabled = true;
			map.transform.GetChild (0).GetChild (0).GetComponent<Image> ().enabled = true;
			map.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Image> ().enabled = true;
			map.transform.GetChild (0).GetChild (1).GetComponent<Image> ().enabled = true;
	}

	/// <summary>
	/// Brings back the vehicle and its camera after 0.1 seconds.
	/// </summary>
	IEnumerator Gotodesti ()
	{

		yield return new WaitForSeconds (0.1f);
		vehicle.SetActive (true);
		carcamera.SetActive (true);
	}

	/// <summary>
	/// Six seconds after the "Video" trigger, boys 2 to 4 have their movement script disabled and
	/// are hidden.
	/// </summary>
	IEnumerator boyhide ()
	{
		yield return new WaitForSeconds (6f);
		boy2.GetComponent<CharterScript> ().enabled = false;
		boy2.SetActive (false);
		boy3.GetComponent<CharterScript> ().enabled = false;
		boy3.SetActive (false);
		boy4.GetComponent<CharterScript> ().enabled = false;
		boy4.SetActive (false);
	}

	/// <summary>
	/// Named in lowercase, so C# treats it as a separate method from Start; it runs only when
	/// started as a coroutine and enables c1's and c2's CharterScript after 10 seconds.
	/// </summary>
	IEnumerator start ()
	{

		yield return new WaitForSeconds (10f);
		c1.gameObject.GetComponent<CharterScript> ().enabled = true;
		c2.gameObject.GetComponent<CharterScript> ().enabled = true;


	}

	/// <summary>
	/// Re-enables a traffic object 5 seconds later: its CharterScript and the tyrerotate component
	/// on each of children 0 to 3, which must all exist.
	/// </summary>
	IEnumerator TrafficOn (ControllerColliderHit hit)
	{

		yield return new WaitForSeconds (5f);
		hit.transform.GetComponent<CharterScript> ().enabled = true;
		hit.transform.GetChild (0).GetComponent<tyrerotate> ().enabled = true;
		hit.transform.GetChild (1).GetComponent<tyrerotate> ().enabled = true;
		hit.transform.GetChild (2).GetComponent<tyrerotate> ().enabled = true;
		hit.transform.GetChild (3).GetComponent<tyrerotate> ().enabled = true;
	}

	/// <summary>
	/// Identical to TrafficOn except that the wheels use the tyrerotate1 component.
	/// </summary>
	IEnumerator TrafficOn1 (ControllerColliderHit hit)
	{
		yield return new WaitForSeconds (5f);
		hit.transform.GetComponent<CharterScript> ().enabled = true;
		hit.transform.GetChild (0).GetComponent<tyrerotate1> ().enabled = true;
		hit.transform.GetChild (1).GetComponent<tyrerotate1> ().enabled = true;
		hit.transform.GetChild (2).GetComponent<tyrerotate1> ().enabled = true;
		hit.transform.GetChild (3).GetComponent<tyrerotate1> ().enabled = true;
	}



	/// <summary>
	/// Hides the pause button after 1 second and opens the success dialog after 3 seconds in total.
	/// </summary>
	IEnumerator lvlcmplt ()
	{
		yield return new WaitForSeconds (1f);
		pasuebtn.SetActive (false);
		yield return new WaitForSeconds (2f);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
		Time.timeScale = 0f;


	}

	/// <summary>
	/// Starts from Update once the scene's kill target is met. It hides all controls almost at
	/// once, then after 2 more seconds shows the success dialog and freezes time.
	/// </summary>
	IEnumerator LevelComplete ()
	{
		yield return new WaitForSeconds (0.01f);
		btns.SetActive (false);
		joysticks.SetActive (false);
		pasuebtn.SetActive (false);
		yield return new WaitForSeconds (2f);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Silences the plane's audio after 2 seconds and completes the level after 5 seconds in total.
	/// </summary>
	IEnumerator LevelComplete2 ()
	{
		yield return new WaitForSeconds (2f);
		plane.GetComponent<AudioSource> ().enabled = false;
		yield return new WaitForSeconds (3f);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Closes the one-second eye-laser window opened by B_Fire, clearing iseyeslaser first and then
	/// disabling the targeting and both beams.
	/// </summary>
	IEnumerator Laseroff ()
	{
		yield return new WaitForSeconds (1f);
		iseyeslaser = false;
		EyeLasers.GetComponent<TargetDefiner> ().enabled = false;
		EyeLasers.transform.GetChild (0).gameObject.GetComponent<LineRenderer> ().enabled = false;
		EyeLasers.transform.GetChild (1).gameObject.GetComponent<LineRenderer> ().enabled = false;
	}

	/// <summary>
	/// Hides the bomb message after 3 seconds and sets isBombmessage to true.
	/// </summary>
	IEnumerator textoffbomb()
	{
		yield return new WaitForSeconds (3f);
		isBombmessage = true;
		BombMessage.gameObject.SetActive (false);
	}

	/// <summary>
	/// The shared end step for the "male1" and "w2" triggers: a 3-second delay, then the success
	/// dialog and a frozen game.
	/// </summary>
	IEnumerator timeup ()
	{

		yield return new WaitForSeconds (3f);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
		Time.timeScale = 0f;
	}

	/// <summary>
	/// The timeline is c2 shown at 1 second, "Gun Walk" at 3, "Gun Idle" at 5, and the success
	/// dialog at 8 seconds.
	/// </summary>
	IEnumerator nextstep ()
	{
		yield return new WaitForSeconds (1f);
		c2.SetActive (true);
		yield return new WaitForSeconds (2f);
		player.GetComponent<Animator> ().Play ("Gun Walk");
		yield return new WaitForSeconds (2f);
		player.GetComponent<Animator> ().Play ("Gun Idle");
		yield return new WaitForSeconds (3f);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
		Time.timeScale = 0f;

	}

	/// <summary>
	/// Hides the yellow car 3 seconds after being started.
	/// </summary>
	IEnumerator showtext ()
	{
		yield return new WaitForSeconds (3f);
		yellowcar.SetActive (false);
	}


}
