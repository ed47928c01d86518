/*
 * Turns the isBulletFired request into an enemy shot and handles hits on the player. On the frame
 * the flag is seen, Update spawns effect2 and a Missile at bulletPos, destroys the missile after
 * 0.25 s, starts ChkFalse and lowers the flag. On every frame it pulls the missile toward
 * EnemyAttack2's hero. ChkFalse plays "idle2" on nc after 0.8 s and clears EnemyAttack2.bulletnew
 * 2.0 s later, which allows the next shot.
 */
using UnityEngine;
using System.Collections;

public class EnemyFireController : MonoBehaviour {

	public static int enemyLifeCount = 0;

	public Material newMaterial;

	public static bool isBulletFired;

	public GameObject bullet;
	public GameObject Missile;
	public GameObject chunks;
	public GameObject effect;
	public GameObject chunks2;
	public GameObject effect2;
	public GameObject chunks3;
	public GameObject effect3;

	public GameObject nc;

	public Transform bulletPos;

	public static bool bulletnew;
	bool check;

	// Use this for initialization
	void Start () {

		check = false;
		bulletnew = false;

	}



	// Update is called once per frame
	void Update () {

		if (isBulletFired) {
		

			chunks2 = Instantiate (effect2, bulletPos.transform.position, bulletPos.transform.rotation);

			bullet = Instantiate(Missile, bulletPos.position, bulletPos.rotation);

			

			if (bullet)
				Destroy (bullet, 0.25f);

			StartCoroutine ("ChkFalse");


			isBulletFired = false;
		}

		// MoveTowards moves at most 2.0 units per frame and needs EnemyAttack2 on this object; at
		// 60 fps the 0.25 s lifetime covers up to 15 frames × 2 = 30 units.
		if(bullet)
		bullet.transform.position = Vector3.MoveTowards (bullet.transform.position, GetComponent<EnemyAttack2>().hero.transform.position, 2.0f);

	}


	void OnTriggerEnter(Collider col)
	{

		if (col.GetComponent<Collider> ().tag == "Player") 
		{

			col.GetComponentInChildren<LineRenderer> ().enabled = false;
			col.GetComponentInChildren<TargetDefiner1> ().enabled = false;
			col.GetComponent<Animator> ().Play ("react");
			StartCoroutine ("againidle");

			 // Each player hit takes 0.02 from TimeController.playerMinHealt; againidle turns aim
			 // and targeting back on for nc 0.1 s later.
			 TimeController.playerMinHealt -= 0.02f;
			 chunks = Instantiate (effect, transform.position, transform.rotation);
		
		}
	}
	                                                   
	
	IEnumerator ChkFalse()
	{
		
		yield return new WaitForSeconds(0.8f);
		nc.GetComponent<Animator> ().Play ("idle2");
		yield return new WaitForSeconds(2.0f);
		EnemyAttack2.bulletnew = false;
	}

	IEnumerator againidle()
	{
		yield return new WaitForSeconds (0.1f);
		nc.GetComponentInChildren<LineRenderer> ().enabled = true;
		nc.GetComponentInChildren<TargetDefiner1> ().enabled = true;
	}
}
