using UnityEngine;

/// <summary>
/// The on-screen touch stick. position holds the stick's deflection, each axis -1..1.
/// </summary>
public class Joystick : MonoBehaviour {
	[System.NonSerialized]
	public static Vector2 position;
	
	// The finger of the touch that began on the stick, or -1 when none is held.
	int stickFinger = -1;
	
	public void Update () {
		foreach(Touch touch in Input.touches) {
			
			if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				stickFinger = touch.fingerId;
			
			if (touch.fingerId != stickFinger)
				continue;
			
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				stickFinger = -1;
				ResetJoystick();
			} else {
				// The offset from the stick's centre over half its size, so its edge is full
				// deflection.
				Rect rect = guiTexture.GetScreenRect();
				position.x = Mathf.Clamp((touch.position.x - rect.x - rect.width / 2) / (rect.width / 2), -1, 1);
				position.y = Mathf.Clamp((touch.position.y - rect.y - rect.height / 2) / (rect.height / 2), -1, 1);
			}
		}
	}
	
	public void ResetJoystick() {
		position = Vector2.zero;
	}
}
