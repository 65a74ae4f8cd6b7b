using UnityEngine;

[System.Serializable]
public class Aim9 : MonoBehaviour {
	public Transform target;
	public bool fired;
	public float speed = 400;
	
	// Update is called once per frame
	public void Update () {
		if(!fired) return;
		
		float step = speed * Time.deltaTime;
		if(target) {
			Vector3 toTarget = target.position - transform.position;
			// Within this frame's flight the target is reached: it hears the hit (the jet's own
			// JetController through the message going up) and the missile is gone.
			if(toTarget.magnitude <= step) {
				target.gameObject.SendMessageUpwards("MissileHit", SendMessageOptions.DontRequireReceiver);
				Destroy(gameObject);
				return;
			}
			transform.rotation = Quaternion.FromToRotation(Vector3.forward, toTarget);
		}
		transform.position = transform.position + transform.forward * step;
	}
}
