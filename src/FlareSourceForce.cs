/*
 * Holds only a force vector and has no behaviour of its own.
 */
using UnityEngine;

public class FlareSourceForce : MonoBehaviour {

	public Vector3 flareForce;
}
