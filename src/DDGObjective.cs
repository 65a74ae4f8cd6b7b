/*
 * Runs a timed intro. After transidtionTime plus 1.8 seconds it swaps the objective camera for the
 * main camera, reveals the flight controls, unpauses the game and tells MissionManager to start
 * the mission. After a saved delay it may then show help once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DDGObjective : MonoBehaviour {
	
	public GUIText objectiveText;
	public float transidtionTime = 3;
	public GameObject ObjectiveCamera;
	public GameObject MainCamera;
	public GameObject guiFireBtn;
	public GameObject guiButtons;
	public GameObject guiThrottle;
	public GameObject pauseBtn;
	public GUIText skipBtn;
	
	public AudioSource audiosrc;
	
	public Font smallerFont;
	
	private bool panback;
	
	public GameObject ObjectiveBG;
	
	public GameObject YellowFlashPlane;
	
	public void Update () {
		if(panback) {
			ObjectiveCamera.transform.Translate(-Vector3.forward*Time.deltaTime*250);
		}
	}
	
	public void ShowHelp() {
		// The helpshow flag is stored before the help menu opens, so help appears at most once for
		// the saved preferences; LoadScene is paused while it shows.
		if( PlayerPrefs.GetInt("helpshow") == 0 ) {
			PlayerPrefs.SetInt("helpshow", 1);
			GameObject.Find("LoadScene").SendMessage("Pause");
			GameObject helpMenu = GameObject.Find("Help");
			helpMenu.SetActiveRecursively(true);
			(helpMenu.GetComponent(typeof(MenuHelp)) as MenuHelp).enabled = true;
			(helpMenu.GetComponent(typeof(MenuHelp)) as MenuHelp).StartHelp();
		}
	}
	
	public IEnumerator Start() {
	    
		yield return new WaitForSeconds(transidtionTime+1.8f);
		
		ObjectiveCamera.SetActiveRecursively(false);
		
		MainCamera.SetActiveRecursively(true);
		
		guiButtons.SetActiveRecursively(true);
		
		YellowFlashPlane.SetActiveRecursively(false);
		
		skipBtn.enabled = true;
		
		MainScript.paused = false;
		
		guiFireBtn.SetActiveRecursively(true);
		guiThrottle.SetActiveRecursively(true);
		pauseBtn.SetActiveRecursively(true);
		
		GameObject.Find("MissionManager").SendMessage("StartMission");
		
		// The wait comes from the PlayerPrefs key "helpDelay"; an unset key reads as 0, so help
		// follows at once.
		yield return new WaitForSeconds(PlayerPrefs.GetFloat("helpDelay"));
		
		ShowHelp();
		
	}
}
