using UnityEngine;

/// <summary>
/// Only its static count is used here; the level scripts reset it.
/// </summary>
public class CarController : MonoBehaviour {
	public static int destinationcount;
}
