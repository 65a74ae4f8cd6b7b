/*
 * Removes a flare when it hits an object tagged "sea" or when aliveTime seconds (10 by default)
 * have passed since Start, whichever happens first.
 */
using UnityEngine;
using System.Collections;

public class Flare : MonoBehaviour {
	public float aliveTime = 10;
	
	public IEnumerator DelayedDestory (float waitTime){
		yield return new WaitForSeconds (waitTime);	
		Destroy(gameObject);
	}
	
	public void OnCollisionEnter(  Collision theCollision  )
	{
		if(theCollision.gameObject.tag == "sea")
			Destroy(gameObject);
	}
	
	public void Start(){
		StartCoroutine(DelayedDestory(aliveTime) );//destory after lifetime is out
	}
}
