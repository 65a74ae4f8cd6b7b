using UnityEngine;

public class OrbitCamera : MonoBehaviour {
}
