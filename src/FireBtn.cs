/*
 * On a tap of this button while it is enabled, fires the jet's current weapon group. If that group
 * is then empty, it silences the HUD missile tone and cycles to the next weapon. It then refreshes
 * the weapon button's GUI.
 */
using UnityEngine;

[System.Serializable]
public class FireBtn : MonoBehaviour {
	
	RaycastHit hit;
	Ray ray;
	
	JetController jc;
	
	WeaponBtn fb;
	
	public GameObject wb;
	
	public GameObject PlayerStartPoint;
	
	private GameObject hudMissileDesg;
	
	// Use this for initialization
	public void Start () {
		jc = GameObject.FindWithTag("mainJet").GetComponentInChildren(typeof(JetController)) as JetController;
		fb = (WeaponBtn)wb.GetComponentInChildren(typeof(WeaponBtn));
		
		hudMissileDesg = GameObject.Find("HUDMissle");
	}
	
	// Update is called once per frame
	public void Update () {
		
		if(MainScript.paused) return;
		
		if(Input.touchCount > 0) {
			// Each touch that begins on the button fires once, so two fingers landing in one frame
			// fire twice.
			foreach(var touch in Input.touches) {
				
				if (touch.phase == TouchPhase.Began && (GetComponent(typeof(GUITexture)) as GUITexture).HitTest(touch.position)  && (GetComponent(typeof(GUITexture)) as GUITexture).enabled) {
						
						jc.FireWeapon(jc.GetCurrentWeaponGroup());
		
						//Turn off radio/buzze sounds
						if(jc.GetCurrentWeaponGroupCount() < 1) {
							hudMissileDesg.gameObject.SendMessage("KillAudio", SendMessageOptions.DontRequireReceiver);
							
							//Cycle Weapons if last was fired
							jc.CycleWeaponGroupNextWeapon();
						}
						
						fb.WeaponGUIState();
				}
			}
		}
		
	}
	
}
