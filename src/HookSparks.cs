/*
 * Shows hook sparks while the hook touches the ship before any wire is caught; wireTrapped of -1
 * means no wire, and any other value turns them off.
 */
using UnityEngine;

public class HookSparks : MonoBehaviour 
{
	public ParticleEmitter sparks;

	public virtual void OnTriggerEnter(Collider other) 
	{
		if(JetController.wireTrapped != -1)
			sparks.emit = false;
		if(this.tag == "Hook" && other.name == "ship" && JetController.wireTrapped == -1) 
		{
			sparks.emit = true;
		}
	}
	
	public virtual void OnTriggerExit(Collider other) 
	{
		if (this.tag == "Hook" && other.name == "ship") 
		{
			sparks.emit = false;
		}

		if(JetController.wireTrapped != -1)
			sparks.emit = false;
	}
}
