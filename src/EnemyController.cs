using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A melee zombie. It walks to the hero and attacks within its agent's stopping distance. At 0
/// lives it dies, counts a kill and is removed 2 s later.
/// </summary>
public class EnemyController : MonoBehaviour {
	/// <summary>
	/// Hits left; HeroController takes one a blow.
	/// </summary>
	public int enemylifecount = 3;
	public GameObject bloodparticles;
	/// <summary>
	/// HeroController shows the blood overlay while it is set.
	/// </summary>
	public static bool bloodscreen;
	NavMeshAgent agent;
	Animator animator;
	bool attacking;
	bool dead;

	// Use this for initialization
	void Start () {
		bloodscreen = false;
		agent = GetComponent<NavMeshAgent> ();
		animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (dead) {
			return;
		}
		if (enemylifecount <= 0) {
			dead = true;
			StopAttack ();
			animator.Play ("death");
			agent.enabled = false;
			HeroController.KilledEnemyCount++;
			// Without its tag the hero's strikes and range checks pass it by.
			tag = "Untagged";
			Destroy (gameObject, 2f);
			return;
		}
		GameObject hero = GameObject.FindWithTag ("Player");
		if (hero == null) {
			StopAttack ();
			return;
		}
		if (Vector3.Distance (hero.transform.position, transform.position) <= agent.stoppingDistance) {
			attacking = true;
			bloodscreen = true;
			animator.Play ("attack");
		} else {
			StopAttack ();
			agent.SetDestination (hero.transform.position);
		}
	}

	void StopAttack () {
		if (attacking) {
			attacking = false;
			bloodscreen = false;
			animator.Play ("walk");
		}
	}
}
