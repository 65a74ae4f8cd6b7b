using UnityEngine;

// attached to any GUIText element. TXT offset.
public class GUITextAbsPosition : MonoBehaviour {
	
	public  float xOffset;
	public  float yOffset;

	public void Start () {
		 // The offset is turned into a fraction of screen width and height.
		 var pixelCoordinate = new Vector3((xOffset/Screen.width) , (yOffset/Screen.height),0);
		 
	}
}
