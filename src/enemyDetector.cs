/*
 * Runs a melee exchange between the player and one enemy, picked from Enemies by the 1-based
 * DetectEnemyNum.enemyTag, through static flags shared with other scripts. A punch from btn_Punch
 * within 1.5 units starts enemyReact, which raises enemyLifeCount. Update then hides one model
 * piece per count and at 3 starts enemyDeath. On certain levels an idle, in-range enemy winds up a
 * strike in enemyAction, which may start playerReact.
 */
using UnityEngine;
using System.Collections;

public class enemyDetector : MonoBehaviour {
	public GameObject dummyCar1;
	public GameObject dummyCar2;
	public GameObject car1;
	public GameObject car2;
	public GameObject carCam;
	public GameObject carControlls;
	public GameObject gas;
	public GameObject back;
	public GameObject left;
	public GameObject right;
	public GameObject handBrake;
	public GameObject mainCam;
	public GameObject joyStick;
	public GameObject playerCube1;
	public GameObject playerCube2;
	public GameObject policeMan;
	public GameObject punchBtn;
	public TextMesh eneCounter;
	public GameObject player;
	public GameObject enemy;
	public static bool canPunch = true;
	public static bool canPunch2 = true;
	public static int enemyCounter;



	public static bool enemyCanAct;
	public static bool isPoliceActivated;
	public static bool isPoliceDead;

	public static int enemyLifeCount;

	private AudioSource audio;
	public AudioClip reactSound;
	public AudioClip punchSound;
	public AudioClip deathSound;

	public GameObject[] Enemies = new GameObject[0];
	
	/// <summary>
	/// Statics outlive scene loads, so Start resets them each time; canPunch2 ends up false even
	/// though its initializer is true.
	/// </summary>
	void Start () {
		audio = GetComponent<AudioSource> ();
		enemyCounter = 0;
		isPoliceDead = false;
		isPoliceActivated = false;
		canPunch = true;
		canPunch2 = false;
		enemyCanAct = false;
		enemyLifeCount = 0;
	}
	
	// Update is called once per frame
	void Update () {



		// At 1.5 or more the exchange resets; note that exactly 1.5 also meets the strike
		// condition below.
		if (PlayerDetector.distance >= 1.5f) {
			bar2.playerHealth = false;
			enemyCanAct = false;
			transform.GetComponent<LookAtTarget2>().enabled = false;
			enemyLifeCount = 0;
			// Only the enemy's strike and the player's reaction end here; a punch's cool-down and
			// a death run on.
			StopCoroutine ("enemyAction");
			StopCoroutine ("playerReact");
			DetectEnemyNum.anicontroller = true;
		}



		// The bar falls while a strike winds up, so one strike is under way at a time.
		if (enemyCanAct == false && PlayerDetector.distance <= 1.5f && !bar2.playerHealth) {
			// Application.loadedLevel is the loaded scene's build index; only scenes 3, 8 and 13
			// let the enemy strike.
			if(Application.loadedLevel == 3 || Application.loadedLevel == 8 || Application.loadedLevel == 13){
			StartCoroutine ("enemyAction");
		    }
		} else if (enemyCanAct == true) {
			// While enemyCanAct is true, a pending strike is stopped and the bar flag is cleared,
			// so no new strike starts.
			StopCoroutine("enemyAction");
			bar2.playerHealth = false;
		}
		// enemyTag must lie between 1 and Enemies.Length or this indexing throws; a destroyed
		// enemy converts to false and skips the block.
		if (Enemies [DetectEnemyNum.enemyTag - 1]) {
			// Count 1 hides piece 1 and count 2 hides piece 2, while piece 0 stays. With only
			// pieces 0 and 1, the second punch finds no piece 2, moves to 3, and the enemy dies.
			if(enemyLifeCount == 1){
				if(Enemies [DetectEnemyNum.enemyTag - 1].transform.GetChild(0).childCount > 1 && Enemies [DetectEnemyNum.enemyTag - 1].transform.GetChild(0).transform.GetChild(1).gameObject){
					Enemies [DetectEnemyNum.enemyTag - 1].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
				}else{
					enemyLifeCount = 2;
				}
			}
			if(enemyLifeCount == 2){
				if(Enemies [DetectEnemyNum.enemyTag - 1].transform.GetChild(0).childCount > 2 && Enemies [DetectEnemyNum.enemyTag - 1].transform.GetChild(0).transform.GetChild(2).gameObject){
					Enemies [DetectEnemyNum.enemyTag - 1].transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
				}else{
					enemyLifeCount = 3;
				}
			}
			if(enemyLifeCount == 3){
				// Setting the distance to 5 makes the next Update take the reset branch.
				PlayerDetector.distance = 5;
				enemyLifeCount = 0;
				StopCoroutine("enemyReact");
				enemyCanAct = true;
				Enemies [DetectEnemyNum.enemyTag - 1].transform.GetChild(0).gameObject.SetActive(false);
				StopCoroutine("enemyReact");
				StopCoroutine("enemyAction");
				StopCoroutine("playerReact");
				StartCoroutine("enemyDeath");
			}
		}

	
	}

	public void btn_Punch () {
			player.GetComponent<Animation>().CrossFade("attack2");

		
		
	
			// Set on every press, even out of range, so Update's else branch stops any pending
			// enemy strike.
			enemyCanAct = true;
		
			if (PlayerDetector.distance <= 1.5f && canPunch == true) {	
			canPunch = false;
			audio.PlayOneShot(punchSound);
			player.GetComponent<Animation>().CrossFade("attack2");

			// canPunch stays false until enemyReact ends, about 2.15 s later.
			StartCoroutine("enemyReact");

			print("distance = "+PlayerDetector.distance);

	}
			print ("Punch working....");
	}
	
	IEnumerator enemyReact () {
		enemyLifeCount++;
		yield return new WaitForSeconds (0.15f);
		audio.PlayOneShot(reactSound);
		Enemies [DetectEnemyNum.enemyTag - 1].GetComponent<Animation> ().CrossFade ("hit"); 
		yield return new WaitForSeconds (2f);
		enemyCanAct = false;
		canPunch = true;
	}
	IEnumerator enemyAction () {

		bar2.playerHealth = true;
			
		yield return new WaitForSeconds (1);
		audio.PlayOneShot(punchSound);
			Enemies [DetectEnemyNum.enemyTag - 1].GetComponent<Animation> ().CrossFade ("attack1"); 
		yield return new WaitForSeconds (0.1f);
		// playerReact runs only if no punch set enemyCanAct during the wind-up.
		if(enemyCanAct == false){
		StartCoroutine ("playerReact");
		}
			enemyCanAct = true;

		bar2.playerHealth = false;

	}
	IEnumerator playerReact () {
		yield return new WaitForSeconds (0.1f);
		player.GetComponent<Animation>().CrossFade("hit");
		yield return new WaitForSeconds (0.1f);
		audio.PlayOneShot(reactSound);
		yield return new WaitForSeconds (2);
		enemyCanAct = false;
	}
	IEnumerator enemyDeath () {
		enemyCounter++;
		Enemies [DetectEnemyNum.enemyTag - 1].tag = "Done";
		yield return new WaitForSeconds (0f);
		audio.PlayOneShot(deathSound);
		Enemies [DetectEnemyNum.enemyTag - 1].GetComponent<Animation> ().CrossFade ("death");
		yield return new WaitForSeconds(2f);
		Destroy(Enemies[DetectEnemyNum.enemyTag - 1].gameObject);
		bar2.playerHealth = false;
		// The punch comes back once the dead enemy is gone, since its enemyReact was stopped.
		canPunch = true;
	}
	
	IEnumerator delay() {
		yield return new WaitForSeconds (3);
	}
	/// <summary>
	/// After one second of scaled time, pauses the game with timeScale 0 and shows the success
	/// dialog from the object tagged MainCamera.
	/// </summary>
	IEnumerator levelComplete()
	{
		yield return new WaitForSeconds (1);
		Time.timeScale = 0;
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success();
	}
}
