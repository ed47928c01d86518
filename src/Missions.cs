/*
 * Types a level's mission briefing into a UI Text one character per tick and plays a sound clip on
 * each tick. Start picks the text from the loaded scene index. StartMissionMessage resets the
 * shared index l and the isMissionTyping flag, then starts a coroutine that waits, plays the clip,
 * appends one character and restarts itself. Once the index reaches the string's length, the flag
 * is set, later ticks end at once, and DeActiveUIlable is scheduled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Missions : MonoBehaviour {
	public AudioClip clip;
	string mission1 =string.Empty;
	string mission2 ="Criminal is Breaking Out his Gang Members";
	/// <summary>
	/// Index of the next character, shared by both typing routines and reset by each start.
	/// </summary>
	int l;
	public Text missionTextMesh;
	public AudioSource audioSource;
	/// <summary>
	/// Set to true once every character has been shown. The typing coroutines check it before each
	/// tick as their stop signal, so it reads false while typing is still in progress.
	/// </summary>
	public bool isMissionTyping;

	void Start () {

		// Scene indexes 2 to 17 each get a line. Scene 2 gets an empty string, so its routine
		// plays the clip once and finishes on the first tick. Any other index starts no briefing.
		if (Application.loadedLevel == 2) {
			mission1 = string.Empty;
			StartMissionMessage (0.1f,mission1);
		}
		else if (Application.loadedLevel == 3){
			mission1 = "Being a soldier, fight with the dead people into the subway station hall.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 4){
			mission1 = "Variety of zombies came fast, use your gun and shoot all the zombies.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 5){
			mission1 = "Some zombies spread into the city, find and kill all of them.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 6){
			mission1 = "Use Axe, and kill the dead zombie into the subway corridor.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 7){
			mission1 = "Zombies run into subway officer room, use your gun and kill them all.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 8){
			mission1 = "Zombies spread into the subway terminal, go to subway terminal down, and kill all of them.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 9){
			mission1 = "Zombies attack into the city, find and kill these zombies.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 10){
			mission1 = "Some zombies hide into the train, find and kill all dead zombies.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 11){
			mission1 = "Zombies attack on subway waiting area, face dangerous zombies and kill them.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 12){
			mission1 = "Zombies kill the citizens, kill all the zombies fast.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 13){
			mission1 = " Dead people attack on city, shoot all of them and save the city.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 14){
			mission1 = "Zombies attack on guest room, kill them fast and save the passengers.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 15){
			mission1 = "Go down to stairs and Fight with zombies and kill them into the subway terminal.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 16){
			mission1 = "Zombies attack into the city, find and kill these zombies.";
			StartMissionMessage (0.1f,mission1);
		}else if (Application.loadedLevel == 17){
			mission1 = "Zombies spread into the subway terminal, go to subway terminal down, and kill all of them.";
			StartMissionMessage (0.1f,mission1);
		}

	}


	void Update () {
			

	}

	public void StartMissionMessage(float showtime,string str){
		// Stopping first keeps an earlier typing routine from appending into the same text and
		// advancing l alongside the new one.
		StopAllCoroutines ();
		missionTextMesh.gameObject.SetActive (true);
		missionTextMesh.text = string.Empty;
		l = 0;
		isMissionTyping = false;
		StartCoroutine (MissionCorutine (showtime,str));
	}
		
	/// <summary>
	/// Types the fixed mission2 text at 0.1 seconds per character. Unlike the other overload, it
	/// does not stop running coroutines first.
	/// </summary>
	public void StartMissionMessage(){
		missionTextMesh.gameObject.SetActive (true);
		missionTextMesh.text = string.Empty;
		l = 0;
		isMissionTyping = false;
		StartCoroutine (MissionCorutine2 (mission2));
	}

	/// <summary>
	/// The flag is checked before the wait, so the final tick still plays the clip. For "abc" with
	/// t = 0.1, the clip plays four times over about 0.4 seconds.
	/// </summary>
	IEnumerator MissionCorutine(float t,string str){
		if (!isMissionTyping) {
			yield return new WaitForSeconds (t);
			audioSource.GetComponent<AudioSource> ().PlayOneShot (clip);
			missionOne (str);
			StartCoroutine (MissionCorutine (t,str));
		}
	}
	IEnumerator MissionCorutine2(string str){
		if (!isMissionTyping) {
			yield return new WaitForSeconds (0.1f);
			audioSource.GetComponent<AudioSource> ().PlayOneShot (clip);
			missionTwo (str);
			StartCoroutine (MissionCorutine2 (str));
		}
	}




	public void missionOne(string st){
		if (l < st.Length) {
			// The bound comes from st, but the character is read from the field mission1. Start
			// passes that same field, so the two agree there.
			missionTextMesh.text = missionTextMesh.text + mission1 [l];
			l++;
		} else {
			isMissionTyping = true;
			// Invoke looks the method up by its name string, so it must match DeActiveUIlable
			// exactly.
			Invoke ("DeActiveUIlable", 2f);
		}
	}
	public void missionTwo(string st){
		if (l < st.Length) {
			missionTextMesh.text = missionTextMesh.text + mission2 [l];
			l++;
		} else {
			isMissionTyping = true;
			Invoke ("DeActiveUIlable", 5f);
		}
	}
	private void DeActiveUIlable(){
	}


}
