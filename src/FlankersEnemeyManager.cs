/*
 * Spawns a wave of enemy jets and ends the mission when all of them are destroyed.
 * InstantiateEnmeyJet sets the shared count before anything spawns. Each JetDestoryed call lowers
 * that count, and the call that brings it to zero saves the mission as won, shows the win
 * messages, plays the win sound and starts the replay 3 s later.
 */
using UnityEngine;
using System.Collections;

public class FlankersEnemeyManager : MonoBehaviour {
	public GameObject enmeyFlankersPrefab;
	
	public AudioSource audiosrc; //take off sound
	[System.NonSerialized]
	public static int numJet;	
	public GameObject[] enmeyJets;
	public GameObject gameWonMsg;
	public GameObject WinGameMsg;
	public GameObject flankersReplay;
	public FlankersReplay flankersReplayController;
	
	public IEnumerator delayedReplay (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		flankersReplay.SetActiveRecursively(true);
		
		flankersReplayController = (FlankersReplay) flankersReplay.GetComponentInChildren(typeof(FlankersReplay));
		flankersReplayController.StartReplay();
	}
	
	
	public void JetDestoryed(){
		numJet--;
		print ("Checking");
		if(numJet == 0){
			print ("Game WON");
			// Stores 1 under the current mission's key, so the win is kept in PlayerPrefs.
			PlayerPrefs.SetInt(MainScript.currentMission, 1);
			gameWonMsg.SetActiveRecursively(true);
			
			JetController jc = (JetController) GameObject.FindWithTag("mainJet").GetComponentInChildren(typeof(JetController));
			jc.StartCoroutine(jc.PlayWinSound(0.4f));
			WinGameMsg.SetActiveRecursively(true);
			
			StartCoroutine(delayedReplay(3));
		}
	}
	
	
	//create enemy jets after 2s
	public IEnumerator InstantiateEnmeyJet (int num){
		numJet = num;
		enmeyJets = new GameObject[numJet];
		
		yield return new WaitForSeconds (2);
		audiosrc.Play();
		float awaySep = 0;
		float disAway = 0;
		for(int i = 0; i < num; i++){
			Vector3 sPos = gameObject.transform.position;
			// Each jet spawns 7000 further along x and 6000 further along z than the one before,
			// so jet 2 appears at +14000, +12000 from the spawner.
			sPos.x += awaySep;
			sPos.z += disAway;
			enmeyJets[i] = Instantiate (enmeyFlankersPrefab, sPos, Quaternion.identity) as GameObject;
			enmeyJets[i].transform.parent = gameObject.transform;	
			GameObject.Find("HUD").SendMessage("ScanEnmeyCreateMarkers", SendMessageOptions.DontRequireReceiver);//update the marker status
			yield return new WaitForSeconds (2);
			awaySep += 7000;
			disAway += 6000;
		}
	}
}
