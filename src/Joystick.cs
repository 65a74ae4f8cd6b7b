using UnityEngine;

/// <summary>
/// The on-screen touch stick. position holds the stick's deflection, each axis -1..1.
/// </summary>
public class Joystick : MonoBehaviour {
	[System.NonSerialized]
	public static Vector2 position;
	
	public void ResetJoystick() {
		position = Vector2.zero;
	}
}
