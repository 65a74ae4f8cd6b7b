/*
 * On screens 480 pixels wide or less, switches this GUIText to the smaller font.
 */
using UnityEngine;

[System.Serializable]
public class FireBtnCorrectText : MonoBehaviour {
	
	public Font arialSmall;
	
	// Use this for initialization
	public void Start () {
		if(Screen.width <= 480) {
			(GetComponent(typeof(GUIText)) as GUIText).font = arialSmall;
		}
	}
}
