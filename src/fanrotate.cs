using UnityEngine;

/// <summary>
/// Spins around local Y at 1500 degrees a second, independent of frame rate.
/// </summary>
public class fanrotate : MonoBehaviour {
	private float spinspeed = 1500;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0, spinspeed * Time.deltaTime, 0);
	}

}
