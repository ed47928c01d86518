using UnityEngine;

/// <summary>
/// Picks the enemy that enemyDetector fights: enemyTag is the 1-based index of the nearest enemy
/// still in its Enemies.
/// </summary>
public class DetectEnemyNum : MonoBehaviour {
	public static int enemyTag;
	public static bool anicontroller;
	public enemyDetector detector;

	// Use this for initialization
	void Start () {
		enemyTag = 1;
		anicontroller = false;
	}
	
	// Update is called once per frame
	void Update () {
		float nearest = float.MaxValue;
		for (int i = 0; i < detector.Enemies.Length; i++) {
			if (!detector.Enemies [i]) {
				continue;
			}
			float distance = Vector3.Distance (detector.Enemies [i].transform.position, transform.position);
			if (distance < nearest) {
				nearest = distance;
				enemyTag = i + 1;
			}
		}
	}
}
