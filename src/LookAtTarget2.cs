using UnityEngine;

/// <summary>
/// Faces its target each frame.
/// </summary>
public class LookAtTarget2 : MonoBehaviour {
	public Transform target;

	// Update is called once per frame
	void Update () {
		transform.LookAt (target.position);
	}
}
