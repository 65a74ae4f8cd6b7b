/*
 * Turns a tap on this button into a flare launch by the main jet's JetController, then blocks
 * further launches for 0.8 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DeployFlare : MonoBehaviour {
	
	RaycastHit hit;
	Ray ray;
	
	JetController jc;
	
	public GameObject PlayerStartPoint;
	
	bool disableflares;
	
	// Use this for initialization
	public void Start () {
		jc = GameObject.FindWithTag("mainJet").GetComponentInChildren(typeof(JetController)) as JetController;
	}
	
	public IEnumerator DelayedCanFlareAgain (float waitTime) {
		
		yield return new WaitForSeconds(waitTime);
		
		disableflares = false;

	}
	
	// Update is called once per frame
	public void Update () {
		
		if(MainScript.paused) return;
		
		if(Input.touchCount > 0) {
			// Every touch that began is checked, but the disableflares flag set on the first hit
			// stops a second flare in the same frame.
			foreach(var touch in Input.touches) {
			
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position) && !disableflares) {
					
					jc.StartCoroutine(jc.DeployFlare());
					disableflares = true;
					StartCoroutine(DelayedCanFlareAgain(0.8f));
	
				}
			}
		}
		
	}
}
