/*
 * Plays a scripted mission briefing as one coroutine. After a delay it plays audio, slides the
 * objective banner in and shows the drone camera. It then switches to the main camera with
 * controls and radio audio, and steps the objective text across the screen seven times while
 * toggling pause. Finally it may show help, and it starts the mission through MissionManager.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DroneObjective : MonoBehaviour {
	
	public GUIText objectiveText;
	public float transidtionTime = 3;
	public GameObject ObjectiveCameraDroneCam;
	public GameObject ObjectiveCamera1;
	public GameObject ObjectiveCamera;
	public GameObject MainCamera;
	public GameObject guiFireBtn;
	public GameObject guiButtons;
	public GameObject guiThrottle;
	public GameObject guiLaunchBtn;
	public TakeoffRadioAudio playTakeoffAudio;
	public GameObject pauseBtn;
	public GUIText skipBtn;
	
	public AudioSource audiosrc;
	
	public Font smallerFont;
	
	private bool panback;
	
	public GameObject ObjectiveBG;
	
	public void Update () {
		if(panback) {
			ObjectiveCamera.transform.Translate(-Vector3.forward*Time.deltaTime*250);
		}
	}
	
	public void ShowHelp() {
		if( PlayerPrefs.GetInt("helpshow") == 0 ) {
			PlayerPrefs.SetInt("helpshow", 1);
			GameObject.Find("LoadScene").SendMessage("Pause");
			GameObject helpMenu = GameObject.Find("Help");
			helpMenu.SetActiveRecursively(true);
			(helpMenu.GetComponent(typeof(MenuHelp)) as MenuHelp).enabled = true;
			(helpMenu.GetComponent(typeof(MenuHelp)) as MenuHelp).StartHelp();
		}
	}
	
	public IEnumerator Start () {
		
		// With the default transidtionTime of 3, this first wait is 1.2 seconds.
		yield return new WaitForSeconds(transidtionTime-1.8f);
		
		audiosrc = GetComponent(typeof(AudioSource)) as AudioSource;
		audiosrc.Play();
		
	    Vector2 start = new Vector2(0,5);
	    Vector2 end = new Vector2(3,5);
	    float time = 1.25f;
	    float i = 0;
	    // i reaches 1 after about 1.25 seconds, moving the banner's inset x from 0 to 3 while y
	    // stays 5; Lerp clamps its factor, so a final overshoot past 1 lands exactly on the end.
	    float rate = 1 / time;
	    while (i < 1)
	    {
	        i += Time.deltaTime * rate;
	        ObjectiveBG.guiTexture.pixelInset = new Rect(
	            Mathf.Lerp(start.x, end.x, i), 
	            Mathf.Lerp(start.y, end.y, i),
	            ObjectiveBG.guiTexture.pixelInset.width,
	            ObjectiveBG.guiTexture.pixelInset.height);
	        yield return 0;
	    }
	    
		
		ObjectiveCameraDroneCam.SetActiveRecursively(true);
		
		yield return new WaitForSeconds(transidtionTime);
		
		ObjectiveCameraDroneCam.SetActiveRecursively(false);
		
		yield return new WaitForSeconds(2.5f);
		
		ObjectiveCamera.SetActiveRecursively(false);
		
		MainCamera.SetActiveRecursively(true);
		
		guiButtons.SetActiveRecursively(true);
		
		//Play radio audio
		playTakeoffAudio.StartCoroutine("StartPlaying");
		
		MainScript.paused = false;
		
		guiFireBtn.SetActiveRecursively(true);
		guiThrottle.SetActiveRecursively(true);
		guiLaunchBtn.SetActiveRecursively(true);
		pauseBtn.SetActiveRecursively(true);
		
		for(int step = 0; step < 7; ++step) {
			
			// Each step shifts the text left by 150 pixels from 300, so x runs 300, 150, 0 and on
			// down to -600 at step 6, while the font grows by 22 each time.
			objectiveText.pixelOffset = new Vector2(300-(step*150), objectiveText.pixelOffset.y);
			objectiveText.fontSize+= 22;
			objectiveText.font = smallerFont;
			
			// The game is paused during each one-second hold and unpaused only at the last step,
			// when the camera starts panning back.
			MainScript.paused = true;
			yield return new WaitForSeconds(1.0f);
			
			if(step == 6) {
				panback = true;
				MainScript.paused = false;
				yield return new WaitForSeconds(1.5f);
			} else {
				Vector2 startSize = new Vector2(230,120);
				Vector2 endSize = new Vector2(1210, 120);
				// step/7 is integer division and is 0 for every step below 7, so each widening of
				// the banner from 230 to 1210 pixels takes 1.25 seconds.
				time = 1.25f - step/7;
				float count = 0;
				float rate2 = 1 / time;
				while(count < 1)
				{
				    count += Time.deltaTime * rate2;
				    ObjectiveBG.guiTexture.pixelInset = new Rect(ObjectiveBG.guiTexture.pixelInset.x, ObjectiveBG.guiTexture.pixelInset.y, Mathf.Lerp(startSize.x, endSize.x, count), 
				        									Mathf.Lerp(startSize.y, endSize.y, count));      
				    yield return 0;
				}
			}
			
		}

		ShowHelp();
		GameObject.Find("MissionManager").SendMessage("StartMission");
	}
}
