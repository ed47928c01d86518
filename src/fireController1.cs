/*
 * Fires the player's shots and holds shared flags that the enemy scripts read. Btn_Fire raises
 * isBulletFired and firecon; the next Update spawns effect2, plays shotSound, instantiates Missile
 * at bulletPos and lowers isBulletFired. Start resets isReacting, walker, firecon and the life
 * counters.
 */
using UnityEngine;
using System.Collections;

public class fireController1 : MonoBehaviour {

	public static int enemy2LifeCount;
	public static int enemyLifeCount;
	public static int BossLifeCount = 0;

	public Material newMaterial;

	public static bool isBulletFired;

	public static bool firecon;
	public static bool walker;

	public static GameObject deadEnemy;
	public static GameObject obj;

	public GameObject bullet;
	public GameObject Missile;
	public GameObject chunks;
	public GameObject effect;
	public GameObject chunks2;
	public GameObject effect2;
	public GameObject chunks3;
	public GameObject effect3;

	public Transform bulletPos;



	public AudioClip shotSound;

	/// <summary>
	/// Read by the enemy attack scripts, whose walkAgain sets it back to false; this class only
	/// ever sets it to false, in Start.
	/// </summary>
	public static bool isReacting;
	// Use this for initialization
	void Start () {

		
		isReacting = false;
		walker = false;
		BossLifeCount = 0;
		enemyLifeCount = 0;
		enemy2LifeCount = 0;


		firecon = false;
	}


	
	// Update is called once per frame
	void Update () {

		Debug.Log ("" + firecon);

		if (isBulletFired) {

			chunks2 = Instantiate (effect2, transform.position, transform.rotation);
				GetComponent<AudioSource>().PlayOneShot(shotSound);

			bullet = Instantiate(Missile, bulletPos.position, bulletPos.rotation);

			// Lowered in the same frame it is handled, so any number of Btn_Fire calls within one
			// frame produce at most one Missile.
			isBulletFired = false;
		}
	}  
	
	/// <summary>
	/// The fire button: requests one round and clears firecon 0.1 s later.
	/// </summary>
	public void Btn_Fire()
	{
		firecon = true;
		isBulletFired = true;
		StartCoroutine ("firestart");
	}

	IEnumerator enemydie(GameObject enemy)
	{
		yield return new WaitForSeconds (1.5f);
		Destroy(enemy);
	}

	IEnumerator firestart()
	{
		yield return new WaitForSeconds (0.1f);

		firecon = false;
	
	}

}
