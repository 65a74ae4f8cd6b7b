/*
 * Finds missile targets with a wide capsule cast on each frame the renderer is on. A hit on an
 * enemy or aircraft starts the lock tone, messages the HUDLockedText and FireBtn objects, and sets
 * the JetController's missile target. A miss more than half a second after the tone began undoes
 * this and clears the target 1.15 seconds later, unless a lock has been regained.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDWeaponMarkerDetector : MonoBehaviour {
    public AudioSource audioTone;
    private bool audioPlaying;
    private double soundStartTime;
    public GameObject jet;
    private JetController jc;
    public GameObject guiLocked;
    public GameObject fireBtn;
    private GameObject enemyMarkerDetector;
    // Use this for initialization
    virtual public void Start () {
		jc = (JetController)jet.GetComponent(typeof(JetController));
		// Objects found by name here replace whatever the inspector assigned. Any that are not
		// found stay null and are skipped by the checks in Update.
		guiLocked = GameObject.Find("HUDLockedText");
        fireBtn = GameObject.Find("FireBtn");
        enemyMarkerDetector = GameObject.Find(string.Empty);
	}
     
    /// <summary>
    /// Also clears audioPlaying, so the next hit restarts the tone and resends the lock messages.
    /// </summary>
    virtual public void KillAudio()
    {
        audioTone.Stop();
        audioPlaying = false;
    }
     virtual public void Update () {
          if(renderer.enabled){
               RaycastHit hit = new RaycastHit();
               Vector3 currentDirection = transform.TransformDirection(Vector3.down);
               // The capsule's ends are one and two units along world forward from this object,
               // with radius 60, swept along the object's local down.
               Vector3 point1 = transform.position + Vector3.forward;
               Vector3 point2 = point1 + Vector3.forward;
               if(Physics.CapsuleCast(point1, point2, 60, currentDirection, out hit)){
                    if (hit.collider.tag == "enemy" || hit.collider.tag == "aircraft") {
                         if (!audioPlaying) {
                              audioTone.Play();
                              if (guiLocked) {
                                   guiLocked.SendMessage("ShowLocked", SendMessageOptions.DontRequireReceiver);
                              }
                              if (fireBtn) {
                                   fireBtn.SendMessage("StartFlash", SendMessageOptions.DontRequireReceiver);
                              }
                              audioPlaying = true;
                              soundStartTime = Time.realtimeSinceStartup;
                         }
                         // The target is reassigned on every hit frame, so it follows whichever
                         // tagged collider the cast hits first.
                         jc.currentMissleTarget = hit.collider.gameObject;
                    }
               }else{
                    // Real time since startup makes the half-second grace ignore Time.timeScale;
                    // the delayed clear below uses scaled WaitForSeconds.
                    if(Time.realtimeSinceStartup - soundStartTime > .5f){
                         if (guiLocked) {
                              guiLocked.SendMessage("RemoveLocked", SendMessageOptions.DontRequireReceiver);
                         }
                         audioTone.Stop();
                         audioPlaying = false;
                         this.StartCoroutine(this.DelayedDeactiviate(1.15f));
                    }
               }
          }
     }
     virtual public IEnumerator DelayedDeactiviate(float waitTime){
          yield return new WaitForSeconds(waitTime);
          if(!audioPlaying){
               jc.currentMissleTarget = null;
          }
     }
}
