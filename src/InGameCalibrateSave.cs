/*
 * Takes the device's current tilt as the neutral pose when this GUIText is tapped: the three
 * acceleration axes are stored in PlayerPrefs so they persist, copied into JetController's static
 * fields, and then CalibrateAccelerometer is called.
 */
using UnityEngine;

public class InGameCalibrateSave : MonoBehaviour 
{
	public GameObject Controls;
	public GameObject Calibrate;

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
					// All three axes come from this frame's sample, taken once per tap.
					float xCalib = Input.acceleration.x;
					float yCalib = Input.acceleration.y;
					float zCalib = Input.acceleration.z;
					PlayerPrefs.SetFloat("tiltxcalibration",xCalib);
					PlayerPrefs.SetFloat("tiltycalibration",yCalib);
					PlayerPrefs.SetFloat("tiltzcalibration",zCalib);
					JetController.tiltxcalibration = xCalib;
					JetController.tiltycalibration = yCalib;
					JetController.tiltzcalibration = zCalib;
					JetController.CalibrateAccelerometer();		
				}
			}
		}
	}
	public virtual void Awake() 
	{
	}
}
