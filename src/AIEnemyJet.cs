using UnityEngine;

[System.Serializable]
public class AIEnemyJet : MonoBehaviour {
	public Transform incomingMissile;
	public bool AvoidingMissile;
	
	// The jet is down: the wave manager that spawned it under itself counts it, and it is gone.
	public void MissileHit () {
		if(transform.parent) transform.parent.SendMessage("JetDestoryed", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
	
	public void GunHit () {
		MissileHit();
	}
	
	public void MidAirCollision () {
		MissileHit();
	}
}
