using UnityEngine;

[System.Serializable]
public class JetConfig : MonoBehaviour
{
	//flight dynamics
    public float kMaxThrust = 50000; // Newtons
    /// <summary>
    /// Throttle fraction at start. It matches the 0.15 idle threshold JetEngine uses for the light.
    /// </summary>
    public float DefaultThrust = 0.15f;
    public float initalVelocity = 63.45f;
    public float BankSpeed = 3000;
    public float areaC = 38;
    /// <summary>
    /// Together with liftCoffMax and dragGear, these are dimensionless coefficients.
    /// </summary>
    public float dragCoff = 0.0205f; // coefficient-drag-at-zero-lift
	public float dragGear =  0.08f; // additional drag when theres stuff hanging out the jet
	public float liftCoffMax = 0.052f; // coefficient of lift
	public bool  stealth = false;
    public bool  helicopter = false;	
}
