using UnityEngine;

/// <summary>
/// The level's end dialogs, on the main camera.
/// </summary>
public class GameDialogs : MonoBehaviour {
	public GameObject successDialog;
	public GameObject failedDialog;

	public void Dia_Success () {
		successDialog.SetActive (true);
	}

	public void Dia_Failed () {
		failedDialog.SetActive (true);
	}
}
