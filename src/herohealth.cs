using UnityEngine;

/// <summary>
/// The hero's health, on the main camera: 1 is full, and HeroController drains it while an enemy
/// attacks in range. At 0 the failed dialog opens and the game freezes.
/// </summary>
public class herohealth : MonoBehaviour {
	public float lifecount = 1;
	public static bool lifeEnd;

	// Use this for initialization
	void Start () {
		lifeEnd = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (lifecount <= 0 && !lifeEnd) {
			lifeEnd = true;
			GetComponent<GameDialogs> ().Dia_Failed ();
			Time.timeScale = 0;
		}
	}
}
