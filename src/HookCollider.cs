/*
 * Reacts to the carrier hook catching an arrestor wire: it records the wire number in
 * JetController, plays the capture sound from the carrier, marks the jet on deck and sets a short
 * thrust, zeroed after three seconds.
 */
using UnityEngine;
using System.Collections;

public class HookCollider : MonoBehaviour 
{
	public AudioClip wireTrapped;
	public GameObject CarrierObject;

	/// <summary>
	/// Returning IEnumerator makes Unity run this handler as a coroutine, so the wait delays only
	/// its own last steps.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other) 
	{
		if(this.tag == "ArrestorWire")
		{
			if(other.gameObject.tag == "Hook")
			{
	    		string wireName = this.name;
	    		
	    		// Any other wire name leaves wireTrapped unchanged.
	    		if ( wireName == "Arrestor1" ) 
					JetController.wireTrapped = 1;
				else if ( wireName == "Arrestor2" ) 
					JetController.wireTrapped = 2;
				else if ( wireName == "Arrestor3" ) 
					JetController.wireTrapped = 3;
				else if ( wireName == "Arrestor4" ) 
					JetController.wireTrapped = 4;

				print("Got Wire, Good Work!");

				AudioSource audioSrc = (AudioSource) CarrierObject.GetComponent(typeof(AudioSource));
	    		audioSrc.clip = wireTrapped;
	    		audioSrc.Play();

				JetController.onCarrierDeck = true;

				JetController.deltaThrust = 0.75f;
				JetController.thrust = 0.15f;
				yield return new WaitForSeconds(3);
				JetController.deltaThrust = 0;
				JetController.thrust = 0;
			}
		}
	}
}
