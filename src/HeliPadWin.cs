/*
 * Detects the jet landing on the helipad through its wheels' trigger contacts and, after a delay,
 * declares the mission won. Entry sets the static onPad flag and schedules CheckWin; exit clears
 * it, so the win fires only if a wheel is still touching when the delay ends. A win hides the HUD,
 * shows the message, stores the mission in PlayerPrefs and lets JetController play the sound and
 * replay.
 */
using UnityEngine;
using System.Collections;

public class HeliPadWin : MonoBehaviour 
{
	static public bool onPad;
	static public bool gameWon;

	public virtual void Start () 
	{
	
	}
	
	public virtual void CheckWin() 
	{
		print("CheckWin()");
		// gameWon is static and set at once, so later calls do nothing after the first win.
		if(onPad && !gameWon && JetController.jetAlive) 
		{
			gameWon = true;
			JetController.OnHeliPad = true;
			GameObject.Find("HUD").SetActiveRecursively(false);
			((MainScript) GameObject.Find("LoadScene").GetComponent(typeof(MainScript))).ShowGameWinMsg("Mission complete!","",false);
			PlayerPrefs.SetInt(MainScript.currentMission, 1);
			JetController j = (JetController)GameObject.FindWithTag("mainJet").GetComponentInChildren(typeof(JetController));
			j.StartCoroutine(j.PlayWinSound(0.4f));
			j.ReplayIn5();
		}
	}

	public virtual IEnumerator DelayedCheckWIn(float waitTime) 
	{
		yield return new WaitForSeconds(waitTime);
    	CheckWin();
	}

	public virtual void OnTriggerEnter(Collider other) 
	{
		// The rear wheel counts only outside playback, while exit of either wheel clears onPad.
		if (other.gameObject.name == "FrontWheel" || (other.gameObject.name == "RightRearWheel" && !JetController.playback)) 
		{
			print("OnTriggerEnter");
			onPad = true;
			// The three-second wait lets the jet settle; a new entry restarts it, so a bounce off
			// the pad does not count.
			StopAllCoroutines();
			StartCoroutine(DelayedCheckWIn(3));
		}
	}
	
	public virtual void OnTriggerExit( Collider  other  ) 
	{
		if (other.gameObject.name == "FrontWheel" || other.gameObject.name == "RightRearWheel") 
		{
			print("OnTriggerExit");
			onPad = false;
		}
	}
}
