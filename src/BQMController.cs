using UnityEngine;

[System.Serializable]
public class BQMController : MonoBehaviour {
	[System.NonSerialized]
	public static bool gunkilled;
	
	// The drone is down: gunkilled tells the replay which weapon did it.
	public void MissileHit () {
		gunkilled = false;
		(FindObjectOfType(typeof(DroneMissionWinController)) as DroneMissionWinController).JetDestoryed();
		Destroy(gameObject);
	}
	
	public void GunHit () {
		gunkilled = true;
		(FindObjectOfType(typeof(DroneMissionWinController)) as DroneMissionWinController).JetDestoryed();
		Destroy(gameObject);
	}
}
