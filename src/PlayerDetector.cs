using UnityEngine;

/// <summary>
/// The player's distance to the enemy that DetectEnemyNum picked, kept while that enemy exists.
/// </summary>
public class PlayerDetector : MonoBehaviour {
	public static float distance;
	public enemyDetector detector;

	// Use this for initialization
	void Start () {
		// Out of reach, as enemyDetector sets it after a kill.
		distance = 5;
	}
	
	// Update is called once per frame
	void Update () {
		GameObject enemy = detector.Enemies [DetectEnemyNum.enemyTag - 1];
		if (enemy) {
			distance = Vector3.Distance (enemy.transform.position, transform.position);
		}
	}
}
