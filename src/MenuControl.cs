/*
 * Switches from the main menu to the control menu when the first touch begins on this object's GUI
 * text.
 */
using UnityEngine;

[System.Serializable]
public class MenuControl : MonoBehaviour {
	public GameObject MainMenu;
	public GameObject ControlMenu;
	
	void Update(){
		if(Input.touchCount > 0){
    	    var theTouch = Input.touches[0];
        	if (theTouch.phase == TouchPhase.Began && guiText.HitTest(theTouch.position)) {
				MainMenu.SetActiveRecursively(false);
				ControlMenu.SetActiveRecursively(true);
        	}
		}
    }
}
