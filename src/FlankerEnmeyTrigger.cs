/*
 * After three seconds, the first collider to enter this trigger makes the FlankersEnemeyManager on
 * enmeyStartPoint run InstantiateEnmeyJet with MainScript.numEnmey; later entries do nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlankerEnmeyTrigger : MonoBehaviour {
	
	public GameObject enmeyStartPoint;
	
	private bool triggered;
	
	public IEnumerator OnTriggerEnter(Collider other) {
		if(!triggered) {
			
			// Set before the wait, so entries during the delay cannot start a second run.
			triggered = true;
			
			yield return new WaitForSeconds(3);
			
			(enmeyStartPoint.GetComponent(typeof(FlankersEnemeyManager)) as FlankersEnemeyManager).StartCoroutine((enmeyStartPoint.GetComponent(typeof(FlankersEnemeyManager)) as FlankersEnemeyManager).InstantiateEnmeyJet(MainScript.numEnmey));
		}
	}
}
