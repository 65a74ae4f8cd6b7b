using UnityEngine;
using System.Collections;

/// <summary>
/// The takeoff radio call, played from the AudioSource on its object.
/// </summary>
public class TakeoffRadioAudio : MonoBehaviour {
	
	public IEnumerator StartPlaying() {
		audio.Play();
		// Ends once the clip has played through.
		yield return new WaitForSeconds(audio.clip.length);
	}
}
