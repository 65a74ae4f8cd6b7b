using UnityEngine;

/// <summary>
/// Circles its camera around the player's jet while enabled, at the distance the camera had
/// from the jet when it was enabled, always looking at the jet.
/// </summary>
public class OrbitCamera : MonoBehaviour {
	
	public float degreesPerSecond = 20;
	
	Transform jet;
	float distance;
	
	public void OnEnable () {
		jet = GameObject.FindWithTag("mainJet").transform;
		distance = Vector3.Distance(transform.position, jet.position);
	}
	
	public void LateUpdate () {
		// Turns the camera's offset from the jet about the vertical, then holds its length.
		Vector3 offset = Quaternion.AngleAxis(degreesPerSecond * Time.deltaTime, Vector3.up) * (transform.position - jet.position);
		transform.position = jet.position + offset.normalized * distance;
		transform.LookAt(jet);
	}
}
