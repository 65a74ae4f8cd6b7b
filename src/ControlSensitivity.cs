/*
 * Shows and cycles the shared JetController.sensitivity setting. A tap on this text moves it
 * 0→1→2→0, relabels it and saves it to PlayerPrefs under "sensitivity".
 */
using UnityEngine;

[System.Serializable]
public class ControlSensitivity : MonoBehaviour {
	
	RaycastHit hit;
	Ray ray;
	
	public void ShowSensitivity () {
		int sens;
		sens = JetController.sensitivity;
		// Values map 2 to low, 0 to medium and 1 to high; any other value leaves the text
		// unchanged.
		if(sens == 2) {
			guiText.text = "Sensitivity:low";
		} else if(sens == 0) {
			guiText.text = "Sensitivity:medium";
		} else if(sens == 1) {
			guiText.text = "Sensitivity:high";
		}
	}
	
	// Use this for initialization
	public void Start () {
		ShowSensitivity();
	}
	
	// Update is called once per frame
	public void Update () {
		if(Input.touchCount > 0) {
			Touch t = Input.touches[0];
			if (t.phase == TouchPhase.Began && guiText.HitTest(t.position)) {
				if(JetController.sensitivity < 2) {
					JetController.sensitivity++;
				} else {
					JetController.sensitivity = 0;
				}
				ShowSensitivity();
				PlayerPrefs.SetInt("sensitivity",  JetController.sensitivity);
			}
		}
	}
}
