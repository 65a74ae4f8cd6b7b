using UnityEngine;
using System.Collections;

public class TakeoffRadioAudio : MonoBehaviour {
	
	public IEnumerator StartPlaying() {
		yield break;
	}
}
