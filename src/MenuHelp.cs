using UnityEngine;

public class MenuHelp : MonoBehaviour {
	
	public void StartHelp() {
	}
}
