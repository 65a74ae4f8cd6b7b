/*
 * Shows a three-light glide-slope indicator while the gear is down and play is live. Start finds
 * the target point and the player body, or deactivates the whole object for a helicopter. Each
 * Update then lights exactly one lamp, chosen from the descent angle between the body and the
 * target, and enabledGS records whether the background texture is currently up.
 */
using UnityEngine;

public class GlideScopeIndicator : MonoBehaviour {
	public GameObject aboveA;
	public GameObject centerC;
	public GameObject belowB;
	public GameObject gsiBG;
	private bool enabledGS = true;
	private GameObject body;
	private GameObject cvnTargetPoint;
	/// <summary>
	/// The centre band is idealAngle ± angleTollerence, which is 2.5 to 4.5 degrees inclusive.
	/// </summary>
	private float idealAngle = 3.5f;
	private float angleTollerence = 1f;
	virtual public void enableGlideScopeIndicator(){
		gsiBG.guiTexture.enabled = true;
		enabledGS = true;
	}
	virtual public void disableGlideScopeIndicator(){
		this.disableLights();
		gsiBG.guiTexture.enabled = false;
		enabledGS = false;
	}
	virtual public void disableLights(){
		aboveA.guiTexture.enabled = false;
		centerC.guiTexture.enabled = false;
		belowB.guiTexture.enabled = false;
	}
	virtual public void Start () {
		JetConfig jet = (JetConfig) GameObject.FindWithTag("mainJet").GetComponent("JetConfig");
		if(jet.helicopter){
			gameObject.SetActiveRecursively(false);
			return;
		}
		cvnTargetPoint = GameObject.Find("CVNTargetPoint");
		body = GameObject.FindWithTag("player");
		this.disableLights();
	}
	virtual public bool conditionsCorrect(){
		if(!JetController.gearDown || MainScript.paused || JetController.playback){
			return false;
		}
		Vector3 offset = body.transform.position - cvnTargetPoint.transform.position;
		// Vector3.Angle is 0..180; above 90 means the body lies on the side opposite this object's
		// forward, seen from the target point.
		float angle = Vector3.Angle(gameObject.transform.forward, offset);
		if(Mathf.Abs(angle) > 90){
			return true;
		}
		return false;
	}
	virtual public void Update () {
		if(cvnTargetPoint && body){
			if(this.conditionsCorrect()){
				if(!enabledGS){
					this.enableGlideScopeIndicator();
				}
				// All three lamps are cleared first, so only the one chosen below stays lit.
				this.disableLights();
				// This is the angle of the target below the body. A level target gives 90 - 90 = 0
				// (below lamp); one 5 degrees below the horizon gives 95 - 90 = 5 (above lamp).
				float currentAngle = Vector3.Angle(Vector3.up, cvnTargetPoint.transform.position - body.transform.position) - 90;
				if(currentAngle >= (idealAngle - angleTollerence) && currentAngle <= (idealAngle + angleTollerence)){
					centerC.guiTexture.enabled = true;
				}else if(currentAngle > (idealAngle + angleTollerence)){
					aboveA.guiTexture.enabled = true;
				}else{
					belowB.guiTexture.enabled = true;
				}
			}else{
				if(enabledGS){
					this.disableGlideScopeIndicator();
				}
			}
		}
	}
}
