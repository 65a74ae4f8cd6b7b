/*
 * Plays the end-of-mission replay. StartReplay hides the main camera, jet and GUI and enables the
 * replay camera. Five seconds later the drone may set the Aim9's shipmove going, hides its own
 * renderers and spawns an explosion. A second after that, scene 0 is loaded.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DroneReplay : MonoBehaviour {
	
	public Camera replayCamera;
	public GameObject Explosion;
	public GameObject guiButtons;
	public GameObject GameWin;
	public GameObject Aim9;
	
	public IEnumerator DeplayedDestory(float waitTime){
		yield return new WaitForSeconds(waitTime);
			
		// The Aim9's shipmove component is enabled only while BQMController.gunkilled is false.
		if(!BQMController.gunkilled) (Aim9.GetComponentInChildren(typeof(shipmove)) as shipmove).enabled = true;
		
		yield return new WaitForSeconds(0.2f);
		
		var renderers = GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer renderer in renderers) {
			renderer.enabled = false;
		}
		
		Instantiate(Explosion, gameObject.transform.position, gameObject.transform.rotation);
		
		StartCoroutine(DelayedExit(1));
	}
	
	public IEnumerator DelayedExit(float waitTime){
		
		yield return new WaitForSeconds(waitTime);
		
		Application.LoadLevel(0);
			
			
	}
	
	public void StartReplay () {
		GameObject.Find("Camera").gameObject.active = false;
		GameObject.FindWithTag("mainJet").SetActiveRecursively(false);
		if(replayCamera) replayCamera.gameObject.active = true;
		GameWin.SetActiveRecursively(false);
		guiButtons.SetActiveRecursively(false);
		
		StartCoroutine(DeplayedDestory(5));
	}
	
	// Update is called once per frame
	public void Update () {
		
		// Movement runs only on even frames at 50 units per second of that frame's delta, so the
		// drone drifts backwards at about half that speed.
		if(Time.frameCount % 2 == 0) {
			transform.position = transform.position + -transform.forward*50*Time.deltaTime;
		}
		
	}
}
