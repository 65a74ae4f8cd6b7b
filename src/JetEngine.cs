/*
 * Drives the engine effects from JetController's static thrust values each frame: a large thrust
 * change turns the particle emitter on, otherwise the emitter is off and the light follows the
 * throttle.
 */
using UnityEngine;

[System.Serializable]
public class JetEngine : MonoBehaviour
{
	public Light engineLight;
	
	public ParticleEmitter enginePE;
	
	private JetController jc;
	
	public virtual void Start()
	{
		jc = (GameObject.FindWithTag("mainJet").GetComponentInChildren(typeof(JetController)) as JetController);
		enginePE.enabled = false;
	}
	
	public virtual void Update()
	{
		if (JetController.deltaThrust > 0.7f)
        {
            enginePE.enabled = true;
            enginePE.gameObject.active = true;
        }
        else
        {
            enginePE.enabled = false;
            enginePE.gameObject.active = false;
            // Above the 0.15 baseline the light rises linearly, e.g. thrust 0.5 gives 1.1 + 0.35 ×
            // 3 = 2.15.
            if (JetController.thrust > 0.15f)
                engineLight.intensity = 1.1f + ((JetController.thrust - 0.15f) * 3);
            else
                engineLight.intensity = 1.1f;
        }
	}
}
