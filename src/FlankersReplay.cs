using UnityEngine;
using System.Collections;

/// <summary>
/// Victory replay: hides the player view, then runs alarm, evasion, flare, missile hit and
/// explosion on a timeline before loading scene 0.
/// </summary>
public class FlankersReplay : MonoBehaviour {
	public Camera replayCamera;
	public GameObject Explosion;
	
	public GameObject guiButtons;
	public GameObject GameWin;
	
	public GameObject su27;
	
	public GameObject Aim9;
	
	public GameObject FlarePrefab; //flare prefabs
	
	public Transform FlareSource; //Evasive source transform
	
	public void StartReplay () {
		GameObject.Find("Camera").gameObject.active = false;
		GameObject.FindWithTag("mainJet").SetActiveRecursively(false);
		
		if(replayCamera)
			replayCamera.gameObject.active = true;
		
		GameWin.SetActiveRecursively(false);
		guiButtons.SetActiveRecursively(false);
		
		// The coroutines run in parallel, so the order is set by their delays: alarm 1.5s, evade
		// 1.9s, flare 2s, missile 3s, explosion 3.5s, exit 5.3s.
		StartCoroutine(DeplayedDestory(3)); //destory all
		StartCoroutine(DelayedAlarmSound(1.5f)); //trigger alarm sound
		StartCoroutine(DelayedEvade(1.9f)); //evade
		StartCoroutine(DelayedFlareRelease(2));//release flare
	}
	
	public IEnumerator DelayedFlareRelease(float waitTime){
		yield return new WaitForSeconds (waitTime);
		
		// The flare gets its motion from a shipmove component added at runtime, pushing it down
		// and to the left.
		GameObject flare = Instantiate(FlarePrefab , FlareSource.position, Quaternion.identity) as GameObject;
		
		shipmove cforce = flare.AddComponent("shipmove") as shipmove;
		cforce.direction = new Vector3 (-5, -10, 0);
	}
	
	
	public IEnumerator DelayedAlarmSound(float waitTime){
		yield return new WaitForSeconds(waitTime);
		((AudioSource) gameObject.GetComponent(typeof(AudioSource))).audio.Play();
	}
	
	//evade animation
	public IEnumerator DelayedEvade (float waitTime){
		yield return new WaitForSeconds(waitTime);
		su27.animation.Play();
	}
	
	//remove jet and missile
	//missile need to be enabled first, otherwise the missile jet has no speed
	public IEnumerator DeplayedDestory(float waitTime){
		yield return new WaitForSeconds(waitTime);
		
		((shipmove) Aim9.GetComponentInChildren(typeof(shipmove))).enabled = true;
		
		yield return new WaitForSeconds(0.5f);
		
		// Renderers are hidden instead of deactivating the object, so this coroutine and the
		// chained DelayedExit keep running.
		Component [] renderers = GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer r in renderers) {
			r.enabled = false; //renderer is much faster than setActiveRecursively
		}
		
		//draw explosion on current position
		GameObject.Instantiate(Explosion, gameObject.transform.position ,gameObject.transform.rotation);
		
		StartCoroutine (DelayedExit (1.8f) );		
	}
	
	public IEnumerator DelayedExit (float waitTime){
		yield return new WaitForSeconds (waitTime);
		Application.LoadLevel (0);
	}
	
	//drift backwards
	public void Update () {
		// Moves only on even frames, so the effective drift is about half of 50 units per second.
		if(Time.frameCount%2 == 0)
			transform.position = transform.position + -transform.forward*50*Time.deltaTime; //move backwards every other frame
	}
}
