/*
 * The same script sits on each menu item, and a single touch is raycast from the main camera, so
 * only the item whose own name matches the hit object acts. Items slide MenuCamera along X to show
 * other panels, start level 1 or quit. processingCommand blocks repeats until a touch ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class MainMenu : MonoBehaviour
{
	RaycastHit hit = new RaycastHit();
	Ray ray;
	
	bool processingCommand;
			
	public virtual void Start()
	{
	    // This keeps the screen awake and turns off keyboard autorotation in all four
	    // orientations.
	    Screen.sleepTimeout = SleepTimeout.NeverSleep;
	    iPhoneKeyboard.autorotateToPortrait = false;
	    iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
	    iPhoneKeyboard.autorotateToLandscapeLeft = false;
	    iPhoneKeyboard.autorotateToLandscapeRight = false;
        processingCommand = false;
        ResetCam();
	}
	
	/// <summary>
	/// Puts MenuCamera at X 3860, which Start and the Back item both use as the home panel.
	/// </summary>
	public virtual void ResetCam()
	{
		GameObject cam = null;
		cam = GameObject.Find("MenuCamera");
		Vector3 camPosition = cam.transform.localPosition;
		camPosition.x = 3860f;
		cam.transform.localPosition = camPosition;
	}
	
	public virtual void Update()
	{
	    TextMesh textMesh = null;
	
		// Exactly one touch is required, and the flag stays set while it is held, so a held finger
		// does not repeat the command every frame.
		if(Input.touchCount == 1 && !processingCommand)
		{
			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
			GameObject cam = null;
					
			if(Physics.Raycast(ray.origin, ray.direction * 100, out hit))
			{  
			    if(hit.transform.name == "NewGame" && transform.name == "NewGame")
				{
					processingCommand = true;
					
					cam = GameObject.Find("MenuCamera");
					Vector3 camPosition = cam.transform.localPosition;
					camPosition.x = 8785.773f;
					cam.transform.localPosition = camPosition;
				}
				else if(hit.transform.name == "Help" && transform.name == "Help")
				{
					processingCommand = true;
					
					cam = GameObject.Find("MenuCamera");
					// Unlike the other items, Help moves the camera relative to its current
					// position along its own X axis, so each accepted Help touch shifts it again.
					cam.transform.Translate(new Vector3(-9575.825f,0,0), Space.Self);
				}
				else if(hit.transform.name == "Fly" && transform.name == "Fly")
				{
					processingCommand = true;
					
					cam = GameObject.Find("MenuCamera");
					Vector3 camPosition = cam.transform.localPosition;
					camPosition.x = -971.8655f;
					cam.transform.localPosition = camPosition;
					// The camera move happens just before level 1 replaces the scene.
					Application.LoadLevel(1);
				}
				else if(hit.transform.name == "Back" && transform.name == "Back")
				{
					processingCommand = true;
					ResetCam();
				}
				else if(hit.transform.name == "Quit" && transform.name == "Quit")
				{
					processingCommand = true;
					Application.Quit();
				}
			}
		}
		// A touch reaching Ended clears the flag on every item, which lets the next single touch
		// issue a command.
		foreach(Touch touch in Input.touches)
			if(touch.phase == TouchPhase.Ended) processingCommand = false;
	}

	
	/// <summary>
	/// When run as a coroutine, this loads level 1 after waitTime seconds.
	/// </summary>
	public virtual IEnumerator WaitAndPrint(float waitTime)
	{
	    yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(1);
	}
}
