using UnityEngine;

[System.Serializable]
public class DDG : MonoBehaviour {
	
	public GameObject wake;
	public GameObject lights;
	
	// Use this for initialization
	public void Start () {
		// At night the wake is hidden and the lights are switched on.
		if(!MainScript.day) {
			if(wake) wake.SetActiveRecursively(false);
			if(lights) lights.SetActiveRecursively(true);
		}
	}
	
	// Update is called once per frame
	public void Update () {
		// Wake follows pause state each frame, and is shown again on unpause only by day.
		if(MainScript.paused && wake.active) {
			wake.SetActiveRecursively(false);
		} else if(!MainScript.paused && !wake.active && MainScript.day) {
			wake.SetActiveRecursively(true);
		}
	}
}
