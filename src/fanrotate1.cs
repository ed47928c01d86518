using UnityEngine;

/// <summary>
/// The same as fanrotate, but spins around local Z.
/// </summary>
public class fanrotate1 : MonoBehaviour {
	private float spinspeed = 1500;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0, 0,spinspeed * Time.deltaTime);
	}
	
}
