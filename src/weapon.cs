/*
 * A mounted weapon with a shot count. Target stores the aim, and each Fire spends one shot: it
 * either releases an attached Aim9 toward that target, or casts a forward ray and sends GunHit
 * upward from whatever collider it strikes.
 */
using UnityEngine;

[System.Serializable]
public class weapon : MonoBehaviour {
	public string type;
	public string title;
	public string hudType;
	public int count;
	public GameObject parent;
	public Rigidbody parentRB;
	
	private GameObject target;
	
	public void Target(GameObject target) {
		this.target = target;
	}
	
	public void Fire() {
		if(count < 1) return;
		count--;
		
		Aim9 aim9 = GetComponent(typeof(Aim9)) as Aim9;
		if(aim9) {
			// A missile leaves its mount and flies on its own at the kept target.
			transform.parent = null;
			if(target) aim9.target = target.transform;
			aim9.fired = true;
		} else {
			RaycastHit hit;
			if(Physics.Raycast(transform.position, transform.forward, out hit)) {
				hit.collider.SendMessageUpwards("GunHit", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
