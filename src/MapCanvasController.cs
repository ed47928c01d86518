using UnityEngine;

/// <summary>
/// The map: each frame it shows the icon of each MapMarker while the marker is active, placed at
/// its world x and z times scale, and hides the others.
/// </summary>
public class MapCanvasController : MonoBehaviour {
	public float scale = 0.1f;

	// Update is called once per frame
	void Update () {
		foreach (MapMarker marker in FindObjectsOfType<MapMarker> ()) {
			marker.icon.enabled = marker.isActive;
			marker.icon.transform.localPosition = new Vector3 (marker.transform.position.x * scale, marker.transform.position.z * scale, 0);
		}
	}
}
