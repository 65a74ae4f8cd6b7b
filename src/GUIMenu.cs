/*
 * Loads scene levelnum when the first touch begins inside this object's GUITexture; later touch
 * phases and other touches are ignored.
 */
using UnityEngine;

public class GUIMenu : MonoBehaviour {
	public int levelnum;
	private RaycastHit hit; //-> register object
	private Ray ray; //-> mouseposition
	
	public void Update () {
	    // Touch-input abfragen
		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began) {
				if (guiTexture.HitTest(touch.position)) {
					Application.LoadLevel(levelnum);
				}
			}
		}
	}
	
}
