using UnityEngine;

/// <summary>
/// Aims along its forward at the first collider the ray reaches, else at a point range ahead. Its
/// line renderers are drawn to that point, and the player's missiles fly to it.
/// </summary>
public class TargetDefiner : MonoBehaviour {
	public float range = 100f;

	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Vector3 point = transform.position + transform.forward * range;
		if (Physics.Raycast (new Ray (transform.position, transform.forward), out hit)) {
			point = hit.point;
		}
		foreach (LineRenderer line in GetComponentsInChildren<LineRenderer> ()) {
			line.SetPosition (0, line.transform.position);
			line.SetPosition (1, point);
		}
		destroyOnCollision.targetPoint = point;
	}
}
