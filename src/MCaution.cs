/*
 * Runs a missile warning loop every 1.5 seconds: it scans the objects tagged missile for a fired
 * Aim9 whose target is tagged player, then sets the incoming-missile text, the countermeasure
 * text, the flare button flash and the caution sound to match. PlayMasterCaution and
 * StopMasterCaution share the playingMCaution flag, so the sound starts once per threat rather
 * than on every pass.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MCaution : MonoBehaviour
{
	public AudioSource audioSource;
	
	public GameObject guiIncomingMissile;
	public GameObject guiDeployCountermeasures;
	
	private bool playingMCaution = false;
	
	private GameObject guiFlares;
	
	public bool missileDetected = false;

	public virtual void Start ()
	{
		// These lookups by name replace any references assigned in the inspector.
		guiIncomingMissile = GameObject.Find("GUIIncomingMissile");
		guiDeployCountermeasures = GameObject.Find("GUIDeployCountermeasures");
		guiFlares = GameObject.Find("flareButton");
				
		StartCoroutine(MWR());
	}
	

	public virtual IEnumerator MWR ()
	{
		while(true)
		{
			// The flag is rebuilt on every pass, so it goes false as soon as no fired missile
			// still targets the player.
			missileDetected = false;
			
			GameObject[] missiles  = GameObject.FindGameObjectsWithTag("missile");
			foreach(GameObject missile in missiles)
			{
				Aim9 aim = (missile.GetComponent(typeof(Aim9)) as Aim9);
				if(aim.target != null)
					if(aim.fired && aim.target.gameObject.tag == "player") missileDetected = true;
			}

			if(missileDetected) 
			{
				guiIncomingMissile.guiText.enabled = true;
				(guiIncomingMissile.GetComponent(typeof(FlashingText)) as FlashingText).enabled = true;
				guiDeployCountermeasures.guiText.enabled = true;
				// This is sent on every pass while the threat lasts, and DontRequireReceiver
				// avoids an error if nothing handles it.
				guiFlares.SendMessage("StartFlash", SendMessageOptions.DontRequireReceiver);
				PlayMasterCaution();
			}
			else
			{
				guiIncomingMissile.guiText.enabled = false;
				(guiIncomingMissile.GetComponent(typeof(FlashingText)) as FlashingText).enabled = false;
				guiDeployCountermeasures.guiText.enabled = false;		
				StopMasterCaution();
			}
			
			yield return new WaitForSeconds(1.5f);
		}
	}
	
	
	public virtual void PlayMasterCaution()
	{
		if(!playingMCaution)
		{
			guiIncomingMissile.guiText.active = true;
			guiDeployCountermeasures.guiText.active = true;
			audioSource.Play();
			playingMCaution = true;
		}
	}
	
	
	/// <summary>
	/// Called on every pass without a threat, so the stop and hide run again each time.
	/// </summary>
	public virtual void StopMasterCaution()
	{
		audioSource.Stop();
		playingMCaution = false;
		guiIncomingMissile.guiText.active = false;
		guiDeployCountermeasures.guiText.active = false;
	}

}
