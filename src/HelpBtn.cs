/*
 * Opens help when the first touch begins on this GUIText: the menu overlay is hidden, the flight
 * buttons and throttle are shown, and GUIHelp's MenuHelp is enabled and started.
 */
using UnityEngine;

public class HelpBtn : MonoBehaviour 
{
	public GameObject MainMenuOverlay;
	public GUITexture OverlayTexture;
	public GameObject guiButtons;
	public GameObject guiThrottle;
	public GameObject GUIHelp;
	public MenuHelp ms;
	
	// Update is called once per frame
	public virtual void Update() 
	{
		if (Input.touchCount > 0) 
		{
    		Touch touch = Input.touches[0];
    		if (touch.phase == TouchPhase.Began)
			{
				if(guiText.HitTest(touch.position))
				{
					MainMenuOverlay.SetActiveRecursively(false);
					guiButtons.SetActiveRecursively(true);
					guiThrottle.SetActiveRecursively(true);
					// StartHelp runs only when the component was disabled, so repeated taps do not
					// restart help.
					if(!((MenuHelp) GUIHelp.GetComponent(typeof(MenuHelp))).enabled)
					{
						((MenuHelp) GUIHelp.GetComponent(typeof(MenuHelp))).enabled = true;
						((MenuHelp) GUIHelp.GetComponent(typeof(MenuHelp))).StartHelp();
					}
				}
			}
		}
	}
}
