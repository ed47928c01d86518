using UnityEngine;

/// <summary>
/// While enabled, it spawns the next prefab at the next point every interval until count are out.
/// </summary>
public class EnemySpawner : MonoBehaviour {
	public GameObject[] prefabs;
	public Transform[] points;
	public float interval = 3f;
	public int count = 10;
	int spawned;
	float timer;

	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (spawned < count && timer >= interval) {
			timer = 0;
			Transform point = points [spawned % points.Length];
			Instantiate (prefabs [spawned % prefabs.Length], point.position, point.rotation);
			spawned++;
		}
	}
}
