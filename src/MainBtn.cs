/*
 * Acts as a touch pause button. On start it stretches the overlay texture to cover the screen with
 * a margin. When a touch begins on this object's texture, it shows the options menu and overlay,
 * hides the flight controls and sends Pause to LoadScene.
 */
using UnityEngine;

[System.Serializable]
public class MainBtn : MonoBehaviour
{
	public GameObject MainOptions;
	public GameObject MainOverlay;
	
	public GUITexture OverlayTexture;
	
	public GameObject guiButtons;
	public GameObject guiThrottle;
	
	private GameObject loadScene;
	
	public virtual void Start()
	{
	    // Rect is a value type, so each field is set on a copy that is then assigned back;
	    // 1024×768 gives width 1124 at x -562 and height 868 at y -434, centring the overlay 50 px
	    // past every edge.
	    int screenWidth = Screen.width + 100;
        Rect inset = OverlayTexture.pixelInset;
        inset.width = screenWidth;
        OverlayTexture.pixelInset = inset;

        int screenHeight = Screen.height + 100;
        inset = OverlayTexture.pixelInset;
        inset.height = screenHeight;
        OverlayTexture.pixelInset = inset;

        int screenX = -(Screen.width/2 + 50);
        inset = OverlayTexture.pixelInset;
        inset.x = screenX;
        OverlayTexture.pixelInset = inset;

        int screenY = -(Screen.height/2 + 50);
        inset = OverlayTexture.pixelInset;
        inset.y = screenY;
        OverlayTexture.pixelInset = inset;

        loadScene = GameObject.Find("LoadScene");
	}
			
	public virtual void Update()
	{
		if(Input.touchCount > 0)
		{
			foreach(Touch touch in Input.touches)
			 if(touch.phase == TouchPhase.Began)
			  if(this.guiTexture.HitTest(touch.position))
			  {
				// Every touch that begins on the button in the same frame repeats this, including
				// the Pause message.
				MainOptions.SetActiveRecursively(true);
				MainOverlay.active = true;
				
				guiButtons.SetActiveRecursively(false);
				guiThrottle.SetActiveRecursively(false);
				
				GameObject.Find("LoadScene").SendMessage("Pause");
			  }
		}
	}	
}
