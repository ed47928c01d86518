using UnityEngine;

/// <summary>
/// When it touches a door-tagged trigger, spawns the door prefab and pushes its own rigidbody away.
/// </summary>
public class doordamge : MonoBehaviour {
	public GameObject door;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag ("door")) {
			Instantiate (door,transform.position,transform.rotation);
			// The force is 200 with a radius of 5 around its own position; this object needs a
			// Rigidbody.
			GetComponent<Rigidbody>().AddExplosionForce(200f,transform.position,5f);
		}
	}	
}
