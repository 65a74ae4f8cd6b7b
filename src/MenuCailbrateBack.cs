/*
 * Returns from the calibration panel to the controls panel when the first touch begins on this
 * object's GUI text, without changing any stored calibration.
 */
using UnityEngine;

[System.Serializable]
public class MenuCailbrateBack : MonoBehaviour {
	public GameObject Controls;
	public GameObject Calibrate;
	
	void Update(){
		if(Input.touchCount > 0){
    	    var theTouch = Input.touches[0];
        	if (theTouch.phase == TouchPhase.Began && guiText.HitTest(theTouch.position) ){
				Controls.SetActiveRecursively(true);
				Calibrate.SetActiveRecursively(false);
				print("Back calibration");
        	}
		}
    }
}
