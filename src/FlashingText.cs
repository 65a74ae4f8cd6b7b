/*
 * Blinks a GUIText forever by showing and hiding it for flashRate seconds each, so one full cycle
 * takes twice flashRate, and logs a line every cycle.
 */
using UnityEngine;
using System.Collections;

public class FlashingText : MonoBehaviour {
	public float flashRate;
	public GUIText target;
		
		
	public void Start () {
	    StartCoroutine (FlashLabel());
	}
	
	
	public IEnumerator FlashLabel () {
            while(true) {
				print ("Flash");
                target.enabled = true;
                yield return new WaitForSeconds(flashRate);
                target.enabled = false;
                yield return new WaitForSeconds(flashRate);
            }
        } 
}
