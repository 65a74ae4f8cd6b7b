using UnityEngine;

[System.Serializable]
public class WeaponBtn : MonoBehaviour {
	
	public void WeaponGUIState() {
	}
}
