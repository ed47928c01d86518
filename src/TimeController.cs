using UnityEngine;

/// <summary>
/// The level's clock and the hero's health under fire, on the main camera. It counts down in
/// scaled time; time out plays the level script's LevelFailed2, health out its LevelFailed, once.
/// </summary>
public class TimeController : MonoBehaviour {
	/// <summary>
	/// Seconds the level allows.
	/// </summary>
	public float time = 120f;
	/// <summary>
	/// 1 is full; EnemyFireController takes 0.02 a hit.
	/// </summary>
	public static float playerMinHealt;
	public static int enemyCounter;
	bool failed;

	// Use this for initialization
	void Start () {
		playerMinHealt = 1;
		enemyCounter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (failed) {
			return;
		}
		time -= Time.deltaTime;
		if (time <= 0) {
			failed = true;
			SendMessage ("LevelFailed2");
		} else if (playerMinHealt <= 0) {
			failed = true;
			SendMessage ("LevelFailed");
		}
	}
}
