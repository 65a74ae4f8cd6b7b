/*
 * Blinks the attached light forever: it stays off for startDelay, then turns on for onTime and off
 * for delay seconds, repeating.
 */
using UnityEngine;
using System.Collections;

public class FlashingLight : MonoBehaviour {
	public float delay = 1;
	public float onTime;
	public float startDelay;
	
	public IEnumerator Start (){
		
		light.enabled = false;
		
		yield return new WaitForSeconds(startDelay);
		
		while(true){
			light.enabled = true;
			yield return new WaitForSeconds(onTime);
			light.enabled = false;
			yield return new WaitForSeconds(delay);	
		}
		
	}
}
