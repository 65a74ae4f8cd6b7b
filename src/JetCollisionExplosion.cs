/*
 * Ends the flight when this trigger meets an object tagged sea, spawning an explosion at this pose
 * and removing the Hornet object.
 */
using UnityEngine;

public class JetCollisionExplosion : MonoBehaviour 
{
	public GameObject jetExplosion;

	public virtual void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag == "sea") 
		{
			// With jetAlive false, HeliPadWin.CheckWin can no longer declare a win.
			JetController.jetAlive = false;

			GameObject.Instantiate(jetExplosion, this.transform.position, this.transform.rotation);
			GameObject.Destroy(GameObject.Find("Hornet"));

			print(this.name + "hit " + other.gameObject.name);
		}
	}
}
