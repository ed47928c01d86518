/*
 * Controls the start and failure phases of a gameplay scene. Start clears static counters and
 * flags kept in HeroController, CarController and this class, because statics outlive scene loads.
 * It also hides the HUD and shows the MD panel on scenes 9 to 17. Btn_Play enables the enemy
 * spawner and time controller and brings up the HUD and minimap. The two LevelFailed coroutines
 * tear that HUD down again, play a death sequence, and after a delay open the failure dialog and
 * freeze time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class lvlStart2 : MonoBehaviour
{
	public GameObject hero;
	public GameObject buttons;
	public GameObject joyssticks;
	public GameObject MD;
	public GameObject timebg;
	public GameObject target;
	public GameObject paused;
	public GameObject lifebg;
	public GameObject pause;
	public GameObject map;
	public GameObject mainCamera2;
	public GameObject maincamera;
	public GameObject enemyFake;
	public GameObject gunParticlesPos;
	public GameObject gunparticles;
	public GameObject gunParticlesPos2;
	public GameObject gunparticles2;
	public GameObject gunParticlesPos3;
	public GameObject gunparticles3;
	public GameObject blastparticlespos;
	public GameObject blastparticles;
	public GameObject newposition;
	public GameObject newposition2;
	public GameObject fixpos;
	public GameObject gunman;
	public GameObject carcontrols;
	public GameObject carcamera;
	public GameObject Ccontrol;
	/// <summary>
	/// Static, so it keeps its value across scene loads, which is why Start sets it back to false.
	/// </summary>
	private static bool particlesstart = false;
	private GameObject clone;
	private GameObject clone2;
	private GameObject clone3;
	private GameObject blastclone;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject citizen;
	public AudioClip hitsound;
	public AudioClip punchsound;
	public Material[] newtexs;
	/// <summary>
	/// Shared through the type rather than an instance, and cleared in Start so a previous scene's
	/// result does not carry over.
	/// </summary>
	public static bool istimecomplete;
	public Text lvlfailmessage;

	private void Start ()
	{
		HeroController.carcount = 0;
		CarController.destinationcount = 0;
		timebg.SetActive (false);
		target.SetActive (false);
		lifebg.SetActive (false);
		pause.SetActive (false);
		particlesstart = false;
		istimecomplete = false;
		HeroController.islevelcomplete = false;
		HeroController.isBomb = false;
		// Scenes 9 through 17 show MD on load, and Btn_Play hides it again.
		if (Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 11 || Application.loadedLevel == 12 || Application.loadedLevel == 13 || Application.loadedLevel == 14 || Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17) {
			MD.SetActive (true);
		}
	}

	private IEnumerator LevelFailed ()
	{
		yield return new WaitForSeconds (0.1f);
		enemyFake.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isidle", false);
		enemyFake.transform.GetChild (0).GetComponent<Animator> ().Play ("death");
		enemyFake.transform.GetChild (1).GetComponent<Animator> ().SetBool ("isDead", true);
		enemyFake.transform.GetChild (1).GetComponent<Animator> ().SetBool ("isAttack1", false);
		pause.SetActive (false);
		joyssticks.SetActive (false);
		buttons.SetActive (false);
		// The five map Image components and the MapCanvasController switched off here are the same
		// ones Btn_Play switches on.
		map.transform.GetChild (0).GetComponent<Image> ().enabled = false;
		map.transform.GetChild (0).GetComponent<MapCanvasController>().enabled = false;
		map.transform.GetChild (0).GetChild (0).GetComponent<Image> ().enabled = false;
		map.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
		map.transform.GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
		// SendMessageUpwards calls SetTar by name on mainCamera2 and its ancestors. By default it
		// reports an error if none of them has that method.
		mainCamera2.SendMessageUpwards ("SetTar");
		// WaitForSeconds runs on scaled time, so the dialog has to open before Time.timeScale is
		// set to zero. The time scale then stays zero until other code restores it.
		yield return new WaitForSeconds (3f);
		Debug.Log ("reason");
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;
	}
	private IEnumerator LevelFailed2 ()
	{
		
		yield return new WaitForSeconds (0.01f);
		mainCamera2.SendMessageUpwards ("Dead");
		pause.SetActive (false);
		joyssticks.SetActive (false);
		buttons.SetActive (false);
		map.transform.GetChild (0).GetComponent<Image> ().enabled = false;
		map.transform.GetChild (0).GetComponent<MapCanvasController>().enabled = false;
		map.transform.GetChild (0).GetChild (0).GetComponent<Image> ().enabled = false;
		map.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
		map.transform.GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
		// The blast effect is spawned at newposition's pose and removed after half a second.
		GameObject houseblast = GameObject.Instantiate (blastparticles, newposition.transform.position, newposition.transform.rotation);
		Destroy (houseblast, 0.5f);
		// Adding a Rigidbody hands newposition over to physics, so gravity and collisions act on
		// it from this point.
		newposition.AddComponent<Rigidbody> ();
		newposition.GetComponent<AudioSource> ().enabled = false;
		// Detaching newposition2 keeps it in place in the world while it plays its death
		// animation, independent of its former parent.
		newposition2.transform.parent = null;
		newposition2.GetComponent<AudioSource> ().enabled = true;

		newposition2.transform.GetChild (0).GetChild (3).gameObject.SetActive (false);
		newposition2.GetComponent<Animation> ().CrossFade ("death");

		yield return new WaitForSeconds (4f);
		Debug.Log ("reason");
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;

	}
	/// <summary>
	/// Begins play. Every scene from 4 to 17 enables the EnemySpawner on this object, and scene 3
	/// enables none. The HUD, minimap and TimeController are then switched on for every scene.
	/// </summary>
	public void Btn_Play ()
	{
		
		if (Application.loadedLevel == 3) {
		}
		if (Application.loadedLevel == 4) {
			GetComponent<EnemySpawner> ().enabled = true;
		}
		if (Application.loadedLevel == 5) {
			GetComponent<EnemySpawner> ().enabled = true;
		}
		if (Application.loadedLevel == 6) {
			GetComponent<EnemySpawner> ().enabled = true;
		}
		if (Application.loadedLevel == 7 || Application.loadedLevel == 12 || Application.loadedLevel == 17) {
			GetComponent<EnemySpawner> ().enabled = true;
		}
		if (Application.loadedLevel == 8 || Application.loadedLevel == 9) {
			GetComponent<EnemySpawner> ().enabled = true;
		}
		if (Application.loadedLevel == 10) {
			GetComponent<EnemySpawner> ().enabled = true;
		}
		if (Application.loadedLevel == 11 || Application.loadedLevel == 13 || Application.loadedLevel == 14 || Application.loadedLevel == 15 || Application.loadedLevel == 16) {
			GetComponent<EnemySpawner> ().enabled = true;
		}
		
		MD.SetActive (false);
		lifebg.SetActive (true);
		pause.SetActive (true);
		hero.SetActive (true);
		target.SetActive (true);
		buttons.SetActive (true);
		joyssticks.SetActive (true);
		map.transform.GetChild (0).GetComponent<Image> ().enabled = true;
		map.transform.GetChild (0).GetComponent<MapCanvasController>().enabled = true;
		map.transform.GetChild (0).GetChild (0).GetComponent<Image> ().enabled = true;
		map.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Image> ().enabled = true;
		map.transform.GetChild (0).GetChild (1).GetComponent<Image> ().enabled = true;
		// TimeController is only enabled here, so its Update and other callbacks begin when play
		// starts rather than at scene load.
		GetComponent<TimeController> ().enabled = true;
	}
}
