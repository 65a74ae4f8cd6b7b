using UnityEngine;

/// <summary>
/// The on-screen throttle. A touch held on it sets JetController.deltaThrust from its height,
/// 0 at the bottom edge to 1 at the top, and the lever follows the finger.
/// </summary>
public class Throttle : MonoBehaviour {
	public GameObject lever;
	
	// The finger of the touch that began on the throttle, or -1 when none is held.
	int throttleFinger = -1;
	
	public void Update () {
		if (MainScript.paused)
			return;
		foreach(Touch touch in Input.touches) {
			
			if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				throttleFinger = touch.fingerId;
			
			if (touch.fingerId != throttleFinger)
				continue;
			
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				throttleFinger = -1;
			} else {
				Rect rect = guiTexture.GetScreenRect();
				JetController.deltaThrust = Mathf.Clamp01((touch.position.y - rect.y) / rect.height);
				// The lever is centred on the finger, kept within the throttle.
				Rect leverRect = lever.guiTexture.GetScreenRect();
				Rect inset = lever.guiTexture.pixelInset;
				inset.y += Mathf.Clamp(touch.position.y - leverRect.height / 2, rect.y, rect.y + rect.height - leverRect.height) - leverRect.y;
				lever.guiTexture.pixelInset = inset;
			}
		}
	}
}
