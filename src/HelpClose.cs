using UnityEngine;

public class HelpClose : MonoBehaviour 
{
	public GameObject GUIHelp;
	
	public virtual void DisableHelp() 
	{
		// Only the component is disabled; the help object itself stays active.
		if(((MenuHelp) GUIHelp.GetComponent(typeof(MenuHelp))).enabled)
			((MenuHelp) GUIHelp.GetComponent(typeof(MenuHelp))).enabled = false;
	}
}
