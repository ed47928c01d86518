using UnityEngine;

/// <summary>
/// Walks its object along its points at a speed, facing where it goes, and loops.
/// </summary>
public class CharterScript : MonoBehaviour {
	public Transform[] points;
	public float speed = 2f;
	int next;

	// Update is called once per frame
	void Update () {
		Vector3 target = points [next].position;
		transform.LookAt (target);
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
		if (transform.position == target) {
			next = (next + 1) % points.Length;
		}
	}
}
