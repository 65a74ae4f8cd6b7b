using UnityEngine;

public class HelpClose : MonoBehaviour 
{
	public GameObject GUIHelp;
	
	public virtual void Update() 
	{
		// Only the first touch is read, and only on the frame it begins.
		if (Input.touchCount > 0) 
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began && ((GUIElement)GetComponent(typeof(GUIElement))).HitTest(touch.position))
				DisableHelp();
		}
	}
	
	public virtual void DisableHelp() 
	{
		// Only the component is disabled; the help object itself stays active. The game paused
		// for the help is resumed.
		if(((MenuHelp) GUIHelp.GetComponent(typeof(MenuHelp))).enabled)
		{
			((MenuHelp) GUIHelp.GetComponent(typeof(MenuHelp))).enabled = false;
			if(MainScript.paused)
				GameObject.Find("LoadScene").SendMessage("Pause");
		}
	}
}
