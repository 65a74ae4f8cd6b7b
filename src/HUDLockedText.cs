/*
 * Drives a blinking lock label through the object's renderer. ShowLocked starts half-second
 * blinking; RemoveLocked or the fifteen-second timer stops it, after which Update keeps the
 * renderer off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDLockedText : MonoBehaviour {
     private bool showText = false;
     public float shownTextTime = 0f;
     virtual public void Start () {
          // The renderer stays visible only until the first Update, which turns it off while
          // showText is false.
          this.gameObject.renderer.enabled = true;
     }
     virtual public IEnumerator DelayedRemoveText(float waitTime){
          yield return new WaitForSeconds(waitTime);
          showText = false;
     }
     virtual public void ShowLocked(){
          showText = true;
          this.gameObject.renderer.enabled = true;
          // Blinking ends fifteen seconds after the latest lock unless RemoveLocked clears it
          // sooner; each call replaces the earlier timer.
          this.StopAllCoroutines();
          this.StartCoroutine(this.DelayedRemoveText(15));
     }
     virtual public void RemoveLocked(){
          // A pending fifteen-second coroutine keeps running; when it fires it only sets showText
          // to false again.
          showText = false;
          this.gameObject.renderer.enabled = false;
     }
     virtual public void Update () {
          if(showText){
               if(shownTextTime > .5f){
                   // The blink period works as in the enemy marker: the timer is reset, then this
                   // frame's delta is added.
                   this.gameObject.renderer.enabled = !this.gameObject.renderer.enabled;
                   shownTextTime = 0;
               }
               shownTextTime += Time.deltaTime;
          }else if(!showText && this.gameObject.renderer.enabled){
               this.gameObject.renderer.enabled = false;
          }
     }
}
