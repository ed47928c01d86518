using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks its object on the map; MapCanvasController shows the icon while isActive is set.
/// </summary>
public class MapMarker : MonoBehaviour {
	public bool isActive = true;
	public Image icon;
}
