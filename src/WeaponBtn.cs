using UnityEngine;

[System.Serializable]
public class WeaponBtn : MonoBehaviour {
	
	JetController jc;
	
	public GUIText weaponTitle;
	
	// Use this for initialization
	public void Start () {
		jc = GameObject.FindWithTag("mainJet").GetComponentInChildren(typeof(JetController)) as JetController;
	}
	
	// Update is called once per frame
	public void Update () {
		
		if(MainScript.paused) return;
		
		if(Input.touchCount > 0) {
			foreach(var touch in Input.touches) {
				
				// Each touch that begins on the button selects the next weapon group.
				if (touch.phase == TouchPhase.Began && (GetComponent(typeof(GUITexture)) as GUITexture).HitTest(touch.position)) {
					jc.CycleWeaponGroup();
					WeaponGUIState();
				}
			}
		}
	}
	
	public void WeaponGUIState() {
		weaponTitle.text = jc.GetCurrentWeaponGroupTitle();
	}
}
