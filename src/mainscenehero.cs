using UnityEngine;

public class mainscenehero : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	/// <summary>
	/// Pushes objects tagged "things" along the hero's facing with a force of 100 on every contact
	/// callback. Such objects need a Rigidbody.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit){
		if(hit.collider.tag == "things"){
			hit.transform.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 100);

		}

	}
}
