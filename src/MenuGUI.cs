using UnityEngine;

/// <summary>
/// The menu's view state: view is the view shown, missionview the mission list.
/// </summary>
public class MenuGUI : MonoBehaviour {
	[System.NonSerialized]
	public static int view;
	
	[System.NonSerialized]
	public static int missionview;
}
