/*
 * Decides each frame whether this enemy shoots at the hero or walks. The distance to hero is
 * stored and compared with 25. In range, a shot is requested through
 * EnemyFireController3.isBulletFired once per bulletnew cycle, with charterscript3 disabled, the
 * pistol re-posed and "hit" played. Out of range, the request is withdrawn and the walk pose and
 * animation come back. fireController1.isReacting separately schedules walkAgain, which plays
 * "walk" one second later.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack3 : MonoBehaviour {

	public GameObject hero;

	public GameObject gun;
	public GameObject pistol;
	public GameObject look;

	private Animation anim;

	public static bool bulletnew;

	public bool isEnemyStopped;
	public AudioClip enemyfiresound;

	private float speed = 2.0f;

	// Use this for initialization
	void Start () {

		bulletnew = false;
		isEnemyStopped = false;
	}

	private static float distance = 0;
	
	// Update is called once per frame
	void Update ()
	{


		if (hero)
		{
			distance = 	Vector3.Distance (hero.transform.position, transform.position);
		}

		if (fireController1.isReacting)
		{
			StartCoroutine ("walkAgain");
		}

		if (distance <= 25) {
			// Logs "entered" on every frame the enemy is in range, not only on the frame it fires.
			print ("entered");

			if (!bulletnew)
			{
				bulletnew = true;

				if (transform.tag == "Enemy" ) 
				{

				EnemyFireController3.isBulletFired = true;

				isEnemyStopped = true;

				GetComponent<AudioSource>().clip = enemyfiresound;
				GetComponent<AudioSource>().PlayOneShot(enemyfiresound);

				transform.GetComponent<charterscript3>().enabled = false;

					pistol.transform.localPosition = new Vector3(-0.148f, 0.656f, 0.187f);
					pistol.transform.localEulerAngles = new Vector3(-26.72226f,-53.19269f,86.02845f);

					transform.GetComponent<Animator>().Play ("hit");

					// Only the yaw is copied from look, so the gun turns about the vertical axis
					// and stays level; for example, look at y = 90 gives (0, 90, 0).
					gun.transform.eulerAngles = new Vector3 (0, look.transform.eulerAngles.y, 0);

				


				}
				}

		} else {

			EnemyFireController3.isBulletFired = false;

			if (isEnemyStopped)
			{

				isEnemyStopped = false;

				transform.GetComponent<charterscript3>().enabled = true;

				pistol.transform.localPosition = new Vector3(0.075f, 0.886f, 0.046f);
				pistol.transform.localEulerAngles = new Vector3(8.980061f,-6.867554f,85.64968f);

				transform.GetComponent<Animator>().Play ("walk");


			}

		}
	
	}

	void OnDestroy()
	{
	}

	IEnumerator walkAgain()
	{
		yield return new WaitForSeconds (1.0f);

		if (transform.GetComponent<charterscript3> ().enabled == true) {
			transform.GetComponent<Animator> ().Play ("walk");

			fireController1.isReacting = false;
		}
	}





}
