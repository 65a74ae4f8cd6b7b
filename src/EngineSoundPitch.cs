/*
 * Drives engine audio from the shared thrust value: pitch follows thrust, and the afterburner
 * source plays only while thrust exceeds 0.7 and the jet is alive.
 */
using UnityEngine;

[System.Serializable]
public class EngineSoundPitch : MonoBehaviour {
	public AudioSource engineSource;
	public AudioSource engineABSource;
	
	JetController jc;
	
	// Use this for initialization
	public void Start () {
		jc = GameObject.FindWithTag("mainJet").GetComponentInChildren(typeof(JetController)) as JetController;
	}
	
	// Update is called once per frame
	public void Update () {
		// Pitch is deltaThrust plus 0.85, so a thrust of 0.15 gives a pitch of 1.
		engineSource.pitch = ((JetController.deltaThrust-0.15f+1))*1;
		
		if(engineABSource)
			if(JetController.deltaThrust > 0.7f && JetController.jetAlive) {
				if(!engineABSource.isPlaying) engineABSource.Play();
			} else {
				if(engineABSource.isPlaying) engineABSource.Stop();
			}
	}
}
