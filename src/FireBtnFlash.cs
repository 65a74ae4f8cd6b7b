/*
 * After StartFlash, swaps the launch button between its normal and red textures every flashSec
 * seconds, until StopFlash is called or ten seconds pass. Otherwise it shows the normal texture.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FireBtnFlash : MonoBehaviour {
	
	public Texture2D lncBtn;
	public Texture2D lncRedBtn;
	
	private bool flash;
	
	public float flashSec = 1;
	
	private float secsCont;
	
	
	// Use this for initialization
	public void Start () {

	}

	public void StopFlash() {
		flash = false;	
	}
	
	public void StartFlash() {
		// Calling this again while flashing does not start a second ten-second timer.
		if(!flash) {
			flash = true;
			
			StartCoroutine(DelayedStopFlashing(10));
		}
	}
	
	public IEnumerator DelayedStopFlashing (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		flash = false; 
	}
	
	private bool redText;
	
	// Update is called once per frame
	public void Update () {
		if(flash) {
			if(secsCont >= flashSec) {
				
				if(redText) {
					print(Time.deltaTime);
					guiTexture.texture = lncBtn;
				} else {
					guiTexture.texture = lncRedBtn;
				}
				
				redText = !redText;
				
				secsCont = 0;
				
			} else {
				// secsCont is not reset when flashing stops, so the next flash may toggle on its
				// first frame.
				secsCont+=Time.deltaTime;
			}
		} else {
			guiTexture.texture = lncBtn;
		}
	}
}
