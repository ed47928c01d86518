using UnityEngine;

/// <summary>
/// The hero's radar, which lvlStartlvl2 turns on with the controls.
/// </summary>
public class RadarSystem : MapCanvasController {
}
