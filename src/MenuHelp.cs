using UnityEngine;

/// <summary>
/// The help overlay: the GUI texts and textures under its object, shown by StartHelp and hidden
/// again when the component is disabled.
/// </summary>
public class MenuHelp : MonoBehaviour {
	
	public void StartHelp() {
		foreach(GUIElement element in GetComponentsInChildren(typeof(GUIElement)))
			element.enabled = true;
	}
	
	public void OnDisable() {
		foreach(GUIElement element in GetComponentsInChildren(typeof(GUIElement)))
			element.enabled = false;
	}
}
