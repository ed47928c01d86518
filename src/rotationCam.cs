using UnityEngine;

/// <summary>
/// Turns the intro camera rig around Y until lvlStartlvl2 turns it off.
/// </summary>
public class rotationCam : MonoBehaviour {
	public float speed = 20f;

	// Update is called once per frame
	void Update () {
		transform.Rotate (0, speed * Time.deltaTime, 0);
	}
}
