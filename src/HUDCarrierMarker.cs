/*
 * Keeps a GUITexture marker over a target's projected position and hides it while the target is
 * behind the creator. It destroys itself once the target is gone. Start launches init to find a
 * camera, and Update positions the marker only after one exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDCarrierMarker : MonoBehaviour {
     public Transform target;
     public Vector3 offset = new Vector3(0, 0, 0);
     public Camera cameraToUse;
     public Transform creator;
     private Camera cam;
     private Transform thisTransform;
     private Transform camTransform;
     private bool hidden = false;
     /// <summary>
     /// Runs synchronously up to its first yield, so thisTransform is set before the first Update;
     /// without a main camera it retries every three seconds.
     /// </summary>
     virtual public IEnumerator init(){
          thisTransform = this.transform;
          cam = Camera.main;
		  if(cam){
               camTransform = cam.transform;
          }else{
               while(!cam){
                    yield return new WaitForSeconds(3);
                    cam = Camera.main;
                    if(cam){
                         camTransform = cam.transform;
                    }
               }
          }
     }
     virtual public void Start () {
          this.StartCoroutine(this.init());
     }
     virtual public void Update () {
          if(target != null){
               bool same;
               Vector3 facingDir = creator.transform.position - target.position;
               float angle = Vector3.Angle(creator.transform.forward, facingDir);
               // facingDir points from the target to the creator, so an angle above 90 against the
               // creator's forward puts the target ahead.
               if(Mathf.Abs(angle) > 90){
                    same = true;
               }else{
                    same = false;
               }
               if(!same && !hidden){
                    this.guiTexture.enabled = false;
                    hidden = true;
               }else if(same && hidden){
                    this.guiTexture.enabled = true;
                    hidden = false;
               }
               if(cam){
                    // Viewport coordinates, 0..1 across the screen, are what a GUITexture's
                    // position uses.
                    thisTransform.position = cam.WorldToViewportPoint(target.position);
               }
               Rect inset = this.guiTexture.pixelInset;
               // The inset puts the texture's lower-left corner 20 pixels left of and below the
               // projected point.
               inset.x = -20;
               inset.y = -20;
               this.guiTexture.pixelInset = inset;
            }else{
               Destroy(gameObject);
          }
     }
}
