/*
 * Spins the menu jet about its own up axis at rotSpeed degrees per second, 24 by default.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuRotateJet : MonoBehaviour
{
	public int rotSpeed;
	
	public MainMenuRotateJet()
	{
		rotSpeed = 24;
	}
	
    public virtual void Update()
    {
        transform.Rotate(Vector3.up * rotSpeed * Time.deltaTime);
    }
}
