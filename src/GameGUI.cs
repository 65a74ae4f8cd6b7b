using UnityEngine;

/// <summary>
/// Menu buttons chosen by object name: OptionMenu goes to scene 0, OptionRetry to scene 1.
/// </summary>
public class GameGui : MonoBehaviour {
	private RaycastHit hit; //-> register object
	private Ray ray; //-> mouseposition
	private bool processingCommand;

	public void Start () {
       processingCommand = false;
	}
   
	 // Change scene to main menu if "OptionMenu" was clicked.
	public void OnMouseDown () {
		print (transform.name);
		// back to main menu
		if(transform.name == "OptionMenu")
		{
			// LoadLevel returns before the scene changes, so the flag is cleared again at once.
			processingCommand = true;                
			Application.LoadLevel(0);
			processingCommand = false;
		}			
		// RESTART SCENE
		else if(transform.name == "OptionRetry")
		{
			processingCommand = true;                
			Application.LoadLevel(1);
			processingCommand = false;
		}
		print ("ASdasdsadasdsadasdA");
	}
}
