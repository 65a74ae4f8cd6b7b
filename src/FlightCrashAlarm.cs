/*
 * Plays the alarm when TriggerFlightAlarm is called while the player jet is closer than 2000
 * units; Start must already have found the jet by its tag.
 */
using UnityEngine;

public class FlightCrashAlarm : MonoBehaviour {

	private GameObject PlayerJet;
	
	public void Start () {
		PlayerJet = GameObject.FindWithTag("mainJet");
	}
	
	public void TriggerFlightAlarm () {
		float dis = Vector3.Distance( PlayerJet.transform.position , gameObject.transform.position );
		
		if(dis < 2000) //get very close , then trigger alarm
			alarm.Play();
	}
	
	public AudioSource alarm;
}
