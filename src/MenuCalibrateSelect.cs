/*
 * Opens the calibration panel in place of the controls panel when the first touch begins on this
 * object's GUI text.
 */
using UnityEngine;

[System.Serializable]
public class MenuCalibrateSelect : MonoBehaviour {
	public GameObject Controls;
	public GameObject Calibrate;
	
	void Update(){
		if(Input.touchCount > 0){
    	    var theTouch = Input.touches[0];
        	if (theTouch.phase == TouchPhase.Began && guiText.HitTest(theTouch.position) ){
				Controls.SetActiveRecursively(false);
				Calibrate.SetActiveRecursively(true);
        	}
		}
    }
}
