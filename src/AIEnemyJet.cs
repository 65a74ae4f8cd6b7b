using UnityEngine;

[System.Serializable]
public class AIEnemyJet : MonoBehaviour {
	public Transform incomingMissile;
	public bool AvoidingMissile;
}
