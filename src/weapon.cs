using UnityEngine;

[System.Serializable]
public class weapon : MonoBehaviour {
	public string type;
	public string title;
	public string hudType;
	public int count;
	public GameObject parent;
	public Rigidbody parentRB;
	
	public void Target(GameObject target) {
	}
	
	public void Fire() {
	}
}
