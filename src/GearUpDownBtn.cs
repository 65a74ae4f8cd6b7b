using UnityEngine;
 
/// <summary>
/// Touch toggle for landing gear, flaps and hook on the player's jet; hidden for helicopters.
/// </summary>
public class GearUpDownBtn : MonoBehaviour {
	public GameObject playerParent;
	JetController jc;
	public void Start () {
		
	}
	
	public void Update () {
		// Paused games ignore the button entirely.
		if(MainScript.paused)
			return ;
		
		// Once hidden, the else branch runs on later frames, but HitTest can still register
		// touches on it.
		if(JetController.jetconfig.helicopter && guiTexture.active) //if is helicopter and visible, then hide
			guiTexture.active = false;
		else{
			// Touch-eingaben überprüfen
			if (Input.touchCount > 0) {
				Touch touch = Input.touches[0];
				//touch begin
				if (touch.phase == TouchPhase.Began) {
					//detect up and down button
					if (guiTexture.HitTest(  touch.position)) {
						// Looked up on every press, since the jet under playerParent may change or
						// be missing.
						jc = (JetController)playerParent.GetComponentInChildren(typeof(JetController));
						
						if(jc == null) //if there is no jet , just return
							return;
						
						print ("gear");
						
						// The state is read from a static, so all jets share one gear position.
						if(!JetController.gearDown){//Up and Down
							print ("!jc.gearDown");
							// Flaps move at once, the hook after 0.3s and gear after 0.5s, the
							// same timings used to raise them.
							jc.StartCoroutine(jc.DelayedLowerLandingGear( .5f));
							jc.StartCoroutine(jc.DelayedFlapsDown( 0 ));
							jc.StartCoroutine(jc.HookDown( .3f));
						}
								
						else{
							jc.StartCoroutine(jc.DelayedRaiseLandingGear( .5f));
							jc.StartCoroutine(jc.DelayedFlapsUp( 0 ));
							jc.StartCoroutine(jc.HookUp( .3f));
						}
					}						
				}
			}
		}
	}
}
