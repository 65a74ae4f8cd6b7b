/*
 * Toggles between tilt and touch control when the first touch begins on this GUITexture, then
 * tells the ControlType object the new mode.
 */
using UnityEngine;

public class ImgBtnChnageControlType : MonoBehaviour 
{
	private RaycastHit hit;
	private Ray ray;
	GameObject controlBtn;

	public virtual void Start() 
	{
		// Looked up once, so an object named ControlType must exist when the scene starts.
		controlBtn = GameObject.Find("ControlType");
	}

	// Update is called once per frame
	public virtual void Update() 
	{
		if (Input.touchCount > 0) 
		{ 
    		Touch touch = Input.touches[0];
    		if (touch.phase == TouchPhase.Began)
			{
				if(guiTexture.HitTest(touch.position))
				{
					JetController.useTilt = !JetController.useTilt; // Toggle
					// DontRequireReceiver suppresses the error when nothing on ControlType handles
					// the message.
					if(JetController.useTilt)
						controlBtn.gameObject.SendMessage("SetTilt",SendMessageOptions.DontRequireReceiver);
					else
						controlBtn.gameObject.SendMessage("SetTouch",SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
