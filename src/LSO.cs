/*
 * Shows a missed-wire message and plays a sound when the jet's body collider enters this trigger
 * without having caught a wire, then reloads the current scene after four seconds; nothing happens
 * for helicopter configs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class LSO : MonoBehaviour
{
	public AudioClip  bolter;
	public GUIText    wireMissedTxt;
	public AudioSource audiSrc;
	
	private bool scriptEnabled = true;
	private bool missed;
	
	public virtual void Start() 
	{ 
       JetConfig config = (GameObject.FindWithTag("mainJet").GetComponent("JetConfig") as JetConfig);  
       if(config.helicopter) scriptEnabled = false;     
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(!scriptEnabled) return;
		if(other.gameObject.name != "ColliderBody") return;
		// Only a wireTrapped value of -1 counts as a miss, and missed stops a second entry from
		// restarting the sequence before the reload.
		if(JetController.wireTrapped == -1 && !missed)
		{
			StartCoroutine(RemoveTextAfter(4));
			wireMissedTxt.gameObject.active = true;
			audiSrc.audio.Play();
			missed = true;
		}
	}

	public virtual IEnumerator RemoveTextAfter(float waitTime)
	{
	    // After the wait the message is hidden and the level reloads, which restarts the attempt
	    // and resets missed.
	    yield return new WaitForSeconds(waitTime);
		wireMissedTxt.gameObject.active = false;
		ReloadGame(5);
	}
	
	public virtual void ReloadGame(float waitTime)
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
}
