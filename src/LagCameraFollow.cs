/*
 * Pitches the camera toward an angle taken from JetController's camRotation.y, easing toward it
 * after each frame's movement; helicopter setups use a slower ease, a smaller tilt and the
 * opposite direction.
 */
using UnityEngine;

[System.Serializable]
public class LagCameraFollow : MonoBehaviour
{
    private int smooth = 2;
    private int tiltAngle = 8;
    public GameObject target;
    private JetController jc;
    private float sign = 1;
    [System.NonSerialized]
    public static bool enable = true;

	public virtual void Start()
	{
       jc = (GameObject.FindWithTag("mainJet").GetComponentInChildren(typeof(JetController)) as JetController); 
       
       if(JetController.jetconfig.helicopter)
       {
        smooth = 1;
        tiltAngle = 5;
        sign = -1;
       }
       
	}
	
	public virtual void LateUpdate()
	{
        if (enable) {
            float rotationX = JetController.camRotation.x * tiltAngle;
            float rotationY = JetController.camRotation.y * tiltAngle;
            // For example, camRotation.y 0.5 gives a 4° pitch for a jet (tiltAngle 8) and -2.5°
            // for a helicopter (tiltAngle 5, sign -1).
            Quaternion rotation = Quaternion.Euler(rotationY * sign, 0, 0);
            // Each frame covers a fraction deltaTime × smooth of the remaining angle, so the
            // camera lags behind and settles.
            transform.localRotation = Quaternion.Slerp (transform.localRotation, rotation, Time.deltaTime * smooth);
        }
	}
}
