/*
 * Shows the mission objective HUD briefly: on screens 480 pixels wide or less it switches to the
 * smaller font, enables the background and text after 0.1 s, then deactivates the whole object 2 s
 * later.
 */
using UnityEngine;
using System.Collections;

public class FlankersObjective : MonoBehaviour {
	
	public GUIText objText;
	public GUITexture bg;
	public Font smallerFont;
	
	public IEnumerator Start () {
		//change font when the resolution is low
		if(Screen.width <= 480)
			objText.font = smallerFont;
		
		yield return new WaitForSeconds (0.1f);
		
		bg.enabled = true;
		objText.enabled = true;
		
		StartCoroutine (DelayedRemove (2) );
	}
	
	//remove objective HUD
	public IEnumerator DelayedRemove (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		gameObject.SetActiveRecursively(false);
	}
}
