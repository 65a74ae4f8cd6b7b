/*
 * When the first touch begins on this object's GUI text, records the current accelerometer reading
 * as the tilt calibration. The reading goes to PlayerPrefs and to JetController's static fields
 * before JetController.CalibrateAccelerometer runs. It then leaves the calibration panel, hides
 * the main menu overlay, shows the in-game buttons and throttle, and sends Pause to the LoadScene
 * object.
 */
using UnityEngine;

[System.Serializable]
public class MenuCalibrateSave : MonoBehaviour {
	public GameObject Controls;
	public GameObject Calibrate;
	public GameObject MainMenuOverlay;
	public GameObject guiButtons;
	public GameObject guiThrottle;
	private GameObject ls;
	
	void Start () {
		ls = GameObject.Find("LoadScene");
    }

	void Awake () {
	}
	void Update() {
    	if(Input.touchCount > 0){
    	    var theTouch = Input.touches[0];

    	    if (theTouch.phase == TouchPhase.Began && guiText.HitTest(theTouch.position)) {
				// The reading at the moment of the tap becomes the stored calibration, e.g. an x
				// of 0.3 is saved as tiltxcalibration 0.3.
				var x = Input.acceleration.x;
				var y = Input.acceleration.y;
        	    var z = Input.acceleration.z;
				
				print("Input.acceleration (before save) = "+Input.acceleration);
				print("Saved Caibration = "+x);
				PlayerPrefs.SetFloat("tiltxcalibration", x);
				PlayerPrefs.SetFloat("tiltycalibration", y);
				PlayerPrefs.SetFloat("tiltzcalibration", z);
				// The static fields are set as well as PlayerPrefs so JetController sees the new
				// values immediately.
				JetController.tiltxcalibration = x;
				JetController.tiltycalibration = y;
				JetController.tiltzcalibration = z;
        	    
				Controls.SetActiveRecursively(true);
        	    Calibrate.SetActiveRecursively(false);
				// Runs after the static fields are updated, so it sees the just-saved reading.
				JetController.CalibrateAccelerometer();
				
        	    MainMenuOverlay.SetActiveRecursively(false);
				guiButtons.SetActiveRecursively(true);
				guiThrottle.SetActiveRecursively(true);
		      	ls.SendMessage("Pause");
       	    }
	    }
	}
	
}
