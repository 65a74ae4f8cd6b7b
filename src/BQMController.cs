using UnityEngine;

[System.Serializable]
public class BQMController : MonoBehaviour {
	[System.NonSerialized]
	public static bool gunkilled;
}
