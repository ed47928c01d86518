using UnityEngine;

/// <summary>
/// A camera rig that follows its target at an offset, and the receiver of the camera messages:
/// the hero's moves make it follow, a stop, a death or a cutscene makes it hold where it is, and
/// indoor and outdoor pick the near or the far offset.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public Transform target;
	public bool follow = true;
	public Vector3 nearOffset = new Vector3 (0, 2, -3);
	public Vector3 farOffset = new Vector3 (0, 4, -8);
	Vector3 offset;

	// Use this for initialization
	void Start () {
		offset = farOffset;
	}
	
	// Update is called once per frame
	void Update () {
		if (follow) {
			transform.position = target.position + offset;
		}
	}

	void heromove () {
		follow = true;
	}

	void f_herostart () {
		follow = true;
	}

	void f_herofly () {
		follow = true;
	}

	void SetTar2 () {
		follow = true;
	}

	void herostate () {
		follow = false;
	}

	void SetTar () {
		follow = false;
	}

	void Dead () {
		follow = false;
	}

	void SetTar4 () {
		follow = false;
	}

	void indoor () {
		offset = nearOffset;
	}

	void outdoor () {
		offset = farOffset;
	}
}
