/*
 * Gives an AI jet missile countermeasures. Every 1.5 seconds MWR scans objects tagged missile for
 * fired Aim9s aimed at this jet and flags the AIEnemyJet to evade. It also starts a flare routine
 * that keeps dropping flares while a threat stays within MinFlareDistance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnmeyCMS : MonoBehaviour {
	
	public GameObject FlarePrefab;
	public Transform FlareSource;
	public float MinFlareDistance = 3000;
	
	private AIEnemyJet AIJet;
	
	private bool missileDetected;
	private float MissleDistance;
	
	public void Start () {
		AIJet = gameObject.GetComponent(typeof(AIEnemyJet)) as AIEnemyJet;
		StartCoroutine(MWR());
	}
	
	private bool deplaoyFlaresWait;
	
	public IEnumerator DeployFlares () {
		
		deplaoyFlaresWait = true;
		
		// Each round drops three flares half a second apart, then waits 3 to 6 whole seconds,
		// because the int form of Random.Range excludes 7.
		while(missileDetected && MissleDistance < MinFlareDistance) {
			Instantiate(FlarePrefab, FlareSource.position, Quaternion.identity);
			yield return new WaitForSeconds(0.5f);
			Instantiate(FlarePrefab, FlareSource.position, Quaternion.identity);
			yield return new WaitForSeconds(0.5f);
			Instantiate(FlarePrefab, FlareSource.position, Quaternion.identity);
			yield return new WaitForSeconds(Random.Range(3,7));
		}
		
		// Clearing the flag lets the next MWR scan start a fresh flare routine.
		deplaoyFlaresWait = false;
	}
	
	public IEnumerator MWR() {
		while(true) {
			missileDetected = false;
			var missiles = GameObject.FindGameObjectsWithTag("missile");
			foreach(var missile in missiles) {
				Aim9 aim9 = missile.GetComponent(typeof(Aim9)) as Aim9;
				// With several missiles on this jet, the distance and incomingMissile come from
				// the last one found.
				if (aim9.target != null && aim9.fired == true && aim9.target.gameObject == gameObject) {
					missileDetected = true;
					MissleDistance = Vector3.Distance(missile.transform.position, gameObject.transform.position);
					AIJet.incomingMissile = missile.transform;
				}
				
			}
			
			//Launch Flares
			if(missileDetected) {
				AIJet.AvoidingMissile = true;
				if(!deplaoyFlaresWait) StartCoroutine(DeployFlares());
			} else {
				AIJet.AvoidingMissile = false;
				AIJet.incomingMissile = null;
			}
			
			yield return new WaitForSeconds(1.5f);
		}
	}
}
