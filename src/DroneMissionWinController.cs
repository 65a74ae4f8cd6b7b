/*
 * When told the jet was destroyed, marks the current mission as done in PlayerPrefs and shows the
 * win message. Three seconds later it activates the drone replay object and starts its replay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DroneMissionWinController : MonoBehaviour {
	
	public GameObject WinGameMsg;
	public GameObject droneReplay;
	
	public DroneReplay droneReplayController;
	
	// Use this for initialization
	public void Start () {
	}
	
	public IEnumerator delayedReplay (float waitTime) {
		
		yield return new WaitForSeconds(waitTime);
		
		droneReplay.SetActiveRecursively(true);
		droneReplayController = droneReplay.GetComponentInChildren(typeof(DroneReplay)) as DroneReplay;
		
		droneReplayController.StartReplay();
	}
	
	public void JetDestoryed () {
		// The mission's name is the key, and 1 records it as completed.
		PlayerPrefs.SetInt(MainScript.currentMission, 1);
		
		WinGameMsg.SetActiveRecursively(true);
		
		StartCoroutine(delayedReplay(3));
	}
}
