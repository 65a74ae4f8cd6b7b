using UnityEngine;

[System.Serializable]
public class Aim9 : MonoBehaviour {
	public Transform target;
	public bool fired;
}
