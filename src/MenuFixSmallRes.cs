/*
 * On screens 480 pixels wide or narrower, moves four GUI texts vertically at startup and leaves b3
 * where it is.
 */
using UnityEngine;

[System.Serializable]
public class MenuFixSmallRes : MonoBehaviour {
	public GUIText b1;
	public GUIText b2;
	public GUIText b3;
	public GUIText b4;
	public GUIText b5;
	
	void Start () {
		if(Screen.width <= 480){
			// With offset -15, b1's y changes by -30, b2's by -15, b4's by +15 and b5's by +30.
			var offset = -15;
			// pixelOffset is a struct, so it is copied, edited and assigned back.
			var pos1 = b1.pixelOffset;
			pos1.y = b1.pixelOffset.y + (offset*2);
			b1.pixelOffset = pos1;
			var pos2 = b2.pixelOffset;
			pos2.y = b2.pixelOffset.y + offset;
			b2.pixelOffset = pos2;
			var pos4 = b4.pixelOffset;
			pos4.y = b4.pixelOffset.y - offset;
			b4.pixelOffset = pos4;
			var pos5 = b5.pixelOffset;
			pos5.y = b5.pixelOffset.y - (offset*2);
			b5.pixelOffset = pos5;
		}
    }
}
