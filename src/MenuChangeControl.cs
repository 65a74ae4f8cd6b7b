/*
 * Switches between tilt and touch steering each time the first touch begins on this label. Start
 * and every tap go through SetTilt or SetTouch, which keep the label text, icon, joystick and
 * calibration option in step with JetController.useTilt.
 */
using UnityEngine;

[System.Serializable]
public class MenuChangeControl : MonoBehaviour {
	private RaycastHit hit;
	private Ray ray;
	public GameObject moveJoystick;
	public GameObject CalbOption;
	public GUITexture Img;
	public Texture2D TiltImg;
	public Texture2D TouchImg;
	
	void SetTilt(){
		// The stored flag is inverted: 0 means tilt and 1 means touch.
		PlayerPrefs.SetInt("nottiltcontrol", 0);
		guiText.text = "Control: Tilt";
		// Calibration is offered only in tilt mode, and the on-screen joystick is shown only in
		// touch mode.
		CalbOption.active = true;
		moveJoystick.active=false;
		Img.texture = TiltImg;
	}
	void SetTouch(){
		PlayerPrefs.SetInt("nottiltcontrol",1);
		guiText.text = "Control: Touch";
		CalbOption.active = false;
		moveJoystick.active=true;
		Img.texture = TouchImg;
	}
	
	void Start () {
		// The initial state follows the static JetController.useTilt rather than reading the saved
		// preference here.
		if(JetController.useTilt)
			SetTilt();
		else
			SetTouch();
    }

	void Update() {
    	if(Input.touchCount > 0){
    	    var theTouch = Input.touches[0];
    	    if (theTouch.phase == TouchPhase.Began && guiText.HitTest(theTouch.position)) {
				// Flip first, then apply, so the saved flag and the visuals always match the new
				// mode.
				JetController.useTilt = ! JetController.useTilt;
				if(JetController.useTilt)
					SetTilt();
				else
					SetTouch();
	        }
	    }
	}
	
}
