/*
 * When the first touch begins on this object's GUI text, zeroes the tilt calibration both in
 * PlayerPrefs and in JetController's static fields. It then switches from calibration back to the
 * controls panel, hides the main menu overlay, shows the in-game buttons and throttle, and sends
 * Pause to the LoadScene object.
 */
using UnityEngine;

[System.Serializable]
public class MenuCalibrateReset : MonoBehaviour {
	public GameObject Controls;
	public GameObject Calibrate;
	public GameObject MainMenuOverlay;
	public GameObject guiButtons;
	public GameObject guiThrottle;
	private GameObject ls;
	
	void Start () {
		// Looked up once by name here, because the tap handler sends Pause to it.
		ls = GameObject.Find("LoadScene");
    }

	void Awake () {
	}
	void Update() {
    	if(Input.touchCount > 0){
    	    var theTouch = Input.touches[0];

    	    if (theTouch.phase == TouchPhase.Began && guiText.HitTest(theTouch.position)) {
				// Each axis is written to PlayerPrefs, which keeps it across sessions, and to the
				// static field, which JetController reads at once.
				PlayerPrefs.SetFloat("tiltzcalibration", 0);
				JetController.tiltzcalibration = 0;
				PlayerPrefs.SetFloat("tiltycalibration",0);
				JetController.tiltycalibration = 0;
				PlayerPrefs.SetFloat("tiltxcalibration",0);
				JetController.tiltxcalibration = 0;
				Controls.SetActiveRecursively(true);
				Calibrate.SetActiveRecursively(false);
				// Called only after all three static fields are zeroed, so it runs with the
				// cleared values.
				JetController.CalibrateAccelerometer();
        	    MainMenuOverlay.SetActiveRecursively(false);
				guiButtons.SetActiveRecursively(true);
				guiThrottle.SetActiveRecursively(true);
	        	ls.SendMessage("Pause");
	        }
	    }
	}
	
}
