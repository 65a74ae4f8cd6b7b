/*
 * Plays a ground-proximity alert whenever the world height drops below a pitch-dependent threshold
 * while the jet is alive; the playedAlert latch limits it to once per alertPauseTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundProxAlert : MonoBehaviour {
	private float alertHeightThres = 12;
	private int alertPauseTime = 2;
	private bool playedAlert = false;
	public AudioSource audioSrc;
	virtual public IEnumerator ResetAlert(){
		yield return new WaitForSeconds(alertPauseTime);
		playedAlert = false;
	}
	virtual public void Update () {
		float calcAlertHeightThres = alertHeightThres;
		// Only x Euler values in (0, 90] raise the threshold; every other value keeps the base 12.
		if(transform.eulerAngles.x > 0 && transform.eulerAngles.x <= 90){
			// Pitch in the 0..90 range scales the threshold as 12^(pitch/90*2.2), never below 12:
			// 45 degrees gives about 12^1.1, near 15.4; 90 gives about 237.
			calcAlertHeightThres = Mathf.Max(alertHeightThres, Mathf.Pow(alertHeightThres, (transform.eulerAngles.x/90) * 2.2f));
		}
		if(transform.position.y < calcAlertHeightThres){
			if(!playedAlert && JetController.jetAlive){
				audioSrc.Play();
				playedAlert = true;
				this.StartCoroutine(this.ResetAlert());
			}
		}
	}
}
