/*
 * Tracks one enemy on the HUD. Its GUITexture switches between locked and unlocked art according
 * to the JetController's current missile target and shows only while the target is ahead of the
 * creator. A label blinks for four seconds after Start, and the marker destroys itself once the
 * target is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDEnemyMarker : MonoBehaviour {
     public Transform target;
     public Vector3 offset = new Vector3(0, 0, 0);
     public Camera cameraToUse;
     public Transform creator;
     public GUIText etext;
     private Camera cam;
     private Transform thisTransform;
     private Transform camTransform;
     private bool hidden = false;
     private bool showText = true;
     public Texture unlockedGraph;
     public Texture lockedGraph;
     private JetController jc;
     public float shownTextTime = 0f;
     virtual public void Start () {
          jc = (JetController) GameObject.FindWithTag("mainJet").GetComponentInChildren(typeof(JetController));
          thisTransform = this.transform;
          // Unlike the carrier marker, this does not wait for a camera, so Camera.main must exist
          // at Start.
          cam = Camera.main;
          camTransform = cam.transform;
          this.StartCoroutine(this.DelayedRemoveText(4));
     }
     virtual public IEnumerator DelayedRemoveText(float waitTime){
          yield return new WaitForSeconds(waitTime);
          etext.enabled = false;
          showText = false;
     }
     virtual public void Update () {
          if(target != null){
               // Checking the current texture first means the assignment happens only when the
               // lock state changes.
               if(jc.currentMissleTarget == target.gameObject && this.guiTexture.texture != lockedGraph){
                    this.guiTexture.texture = lockedGraph;
               }else if(jc.currentMissleTarget != target.gameObject && this.guiTexture.texture != unlockedGraph){
                    this.guiTexture.texture = unlockedGraph;
               }
               bool same;
               Vector3 facingDir = creator.transform.position - target.position;
               float angle = Vector3.Angle(creator.transform.forward, facingDir);
               if(Mathf.Abs(angle) > 90){
                    same = true;
               }else{
                    same = false;
               }
               // The label toggles roughly every half second. The timer is reset before this
               // frame's delta is added, so each interval counts from the toggle frame, and once
               // DelayedRemoveText clears showText the label stays off.
               if(shownTextTime > .5f && showText){
                   etext.enabled = !etext.enabled;
                   shownTextTime = 0;
               }
               shownTextTime += Time.deltaTime;
               if(!same && !hidden){
                    this.guiTexture.enabled = false;
                    hidden = true;
               }else if(same && hidden){
                    this.guiTexture.enabled = true;
                    hidden = false;
               }
               thisTransform.position = cam.WorldToViewportPoint(target.position);
               Rect inset = this.guiTexture.pixelInset;
               inset.x = -20;
               inset.y = -20;
               this.guiTexture.pixelInset = inset;
            }else{
               // A destroyed target compares equal to null under Unity's object equality, which
               // triggers this cleanup.
               Destroy(gameObject);
          }
     }
}
