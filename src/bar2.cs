using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health bar in a close fight: it falls while playerHealth is set.
/// </summary>
public class bar2 : MonoBehaviour {
	public static bool playerHealth;
	public Image bar;
	public float speed = 0.1f;

	// Use this for initialization
	void Start () {
		playerHealth = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (playerHealth) {
			bar.fillAmount -= speed * Time.deltaTime;
		}
	}
}
