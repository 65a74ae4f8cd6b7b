/*
 * Flies the player plane in arcade style by rotating and translating the transform directly each
 * frame, with no aerodynamic model. Speed is pulled toward a cruise value of 700, lift is derived
 * from speed, and the plane wraps around a ±900 square with a height ceiling of 1000. Angles,
 * height, speed and crash state are exposed as static fields. Ground versus air handling depends
 * on flags from groundtrigger and the sensor classes.
 */
using UnityEngine;


public class Flyer : MonoBehaviour{
	
	public int crashforce;
	
	[System.NonSerialized]
	public static float airplaneangley;
	
	/// <summary>
	/// Crash state: 0 while flying, 1 for the frame after a collision, and 2 once the crash push
	/// has been applied, at which point Enter or Return resets the plane.
	/// </summary>
	[System.NonSerialized]
	public static int gameover;
	
	[System.NonSerialized]
	public static int rotationx;
	
	[System.NonSerialized]
	public static float rotationy;
	
	[System.NonSerialized]
	public static float rotationz;        
	
	public float positionx;
	
	[System.NonSerialized]
	public static float positiony;
	
	public float positionz;
	
	[System.NonSerialized]
	public static float speed;
	
	public float uplift;
	/// <summary>
	/// Used only below stall speed while airborne; the default lowers the plane by 0.03 units per
	/// second.
	/// </summary>
	public float pseudogravitation = -0.3f;
	public float rightleftsoft;
	public float rightleftsoftabs;
	public float divesalto;
	public float diveblocker;
	
	
    public void Update() {  
    	
		Flyer.airplaneangley = transform.eulerAngles.y;
        // Restart after a crash: puts the plane back at the origin, upright and without gravity,
        // and returns it to the flying state.
        if(Flyer.gameover == 2 && Input.GetKey ("enter") || Flyer.gameover == 2 && Input.GetKey ("return") ){
		    Flyer.gameover = 0;
		    rigidbody.useGravity = false;
		    transform.position = (new Vector3(0, 1.67f, 0)); 
		    transform.eulerAngles = (new Vector3 (0, 0, 0)); 
        }
		// Runs once: the forward crash push is applied in the frame after the collision, and the
		// state then moves to 2 so the push is not repeated.
		if(Flyer.gameover == 1){ 
		    rigidbody.AddRelativeForce (0, 0, crashforce); 
		    Flyer.gameover = 2; 
        }
	    if (Input.GetKey ("f2")) { 
		    Flyer.speed = 0;
		    Flyer.gameover = 0;
		    rigidbody.useGravity = false;
		    Application.LoadLevel(0); //load first level
        }
		
        // Flight
        if(Flyer.gameover == 0){ 
                Flyer.rotationx = (int)(transform.eulerAngles.x); // source for Hud and keylock (engine)
                Flyer.rotationy = transform.eulerAngles.y;
                Flyer.rotationz = transform.eulerAngles.z;        
                this.positionx = transform.position.x;     
                Flyer.positiony = transform.position.y;     
                this.positionz = transform.position.z;        

                if( !(Input.GetAxis("Vertical") > 0) && !(Flyer.speed <= 595)) //for elevators up- und downwards - pitch up --- no elevator moves below 600
                	transform.Rotate (Input.GetAxis("Vertical")*Time.deltaTime * 80, 0, 0);

                // Pitch-down input is scaled by 0.8 minus divesalto, so at rotationx 40 the factor
                // is 0.4, and after a somersault (-0.2) it is 1.0.
                if( !(Input.GetAxis("Vertical") <= 0) && !(Flyer.speed <= 595 )) //for elevators up- und downwards - pitch down
                	transform.Rotate (      ((0.8f - this.divesalto) * (Input.GetAxis("Vertical")*Time.deltaTime * 80) ), 0, 0  );
                
				if(groundtrigger.triggered == 1)
                	transform.Rotate (0, Input.GetAxis("Horizontal") * Time.deltaTime * 30, 0, Space.World);
				
				if(groundtrigger.triggered == 0)
                	transform.Rotate (0, Time.deltaTime * 100 * this.rightleftsoft, 0, Space.World);  
                
                // Roll authority shrinks with bank and pitch: with rightleftsoftabs 0.5 and
                // diveblocker 0.2, the input is scaled by 0.3.
                if(groundtrigger.triggered == 0)
                transform.Rotate (0, 0 , Time.deltaTime * 100 * (1 - this.rightleftsoftabs - this.diveblocker) * Input.GetAxis("Horizontal") * (-1) );  //rudder
              
               // For a bank between 0 and 90 degrees, rightleftsoft is -0.022 times the angle, so
               // 45 degrees gives -0.99.
               if( !(Input.GetAxis("Horizontal") > 0) && !(rotationz <= 0) && !(rotationz >= 90) )
                         {this.rightleftsoft = (rotationz * 2.2f) / 100 * (-1) ; }  
                         
                // For a bank above 270 degrees, the value is 7.92 minus 0.022 times the angle, so
                // 315 gives 0.99 and 360 gives 0, mirroring the case above.
                if( !(Input.GetAxis("Horizontal") < 0) && !(rotationz <= 270))       
                  {this.rightleftsoft = 7.92f - ((rotationz * 2.2f) / 100);}       
                
                // Clamps to the range -1 to 1 and snaps values within 0.01 of zero to 0, so a
                // level plane stops turning.
                if( this.rightleftsoft <= -1){this.rightleftsoft = -1;}
                if( this.rightleftsoft >= 1){this.rightleftsoft = 1    ;}
                if( this.rightleftsoft > -0.01f && this.rightleftsoft < 0.01f){this.rightleftsoft = 0;}
				this.rightleftsoftabs = Mathf.Abs(this.rightleftsoft);
				
				//pitch-status
				if( rotationx < 90 ){this.divesalto = rotationx / 100.0f;}
				if( rotationx > 90 ){this.divesalto = -0.2f;} // penalty for sommersaults
				if( rotationx < 90 ){this.diveblocker = rotationx / 200.0f;}
				else {this.diveblocker = 0;}
				
	
                if(!(rotationz >= 180) && !(Input.GetAxis("Horizontal") <= 0) ) {transform.Rotate(0, 0, this.rightleftsoft * Time.deltaTime * 80);} 
                if(!(rotationz <= 180) && !(Input.GetAxis("Horizontal") >= 0) ) {transform.Rotate(0, 0, this.rightleftsoft * Time.deltaTime * 80);}
				
                 // With no horizontal input, the plane rolls back toward level at up to 100
                 // degrees per second, scaled by how far it is banked.
                 if(!Input.GetButton ("Horizontal"))  
                 { 
                  if(!(rotationz >= 135)) {transform.Rotate(0, 0, this.rightleftsoftabs * Time.deltaTime * -100);}
                  if(!(rotationz <= 225)) {transform.Rotate(0, 0, this.rightleftsoftabs * Time.deltaTime * 100);}
                  } 
                  
                // With no pitch input in the air, pitch is rotated back toward 0 at 50 degrees per
                // second from either side.
                if(!Input.GetButton ("Vertical") && groundtrigger.triggered == 0)
                  {
                   if (rotationx >0 && rotationx <180) {transform.Rotate(Time.deltaTime * -50, 0, 0);}
                   if (rotationx >0 && rotationx > 180) {transform.Rotate(Time.deltaTime * 50, 0, 0);}
                 }
                
                transform.Translate(0, 0, Flyer.speed/20 * Time.deltaTime);  
				
				//SpeedControl						
                if( groundtrigger.triggered == 1 && Input.GetButton ("Fire1") && !(Flyer.speed >= 800) ) {Flyer.speed += Time.deltaTime*240;}
                // Braking runs at 240 per second down to 0 on the ground but only down to 600 in
                // the air; Fire1 accelerates at the same rate up to 800.
                if( groundtrigger.triggered == 1 && Input.GetButton ("Fire2") && !(Flyer.speed <= 0) ) {Flyer.speed -= Time.deltaTime*240;}
               if( groundtrigger.triggered == 0 && Input.GetButton ("Fire1") && !(Flyer.speed >= 800) ) {Flyer.speed += Time.deltaTime*240;}
                if( groundtrigger.triggered == 0 && Input.GetButton ("Fire2") && !(Flyer.speed <= 600) ) {Flyer.speed -= Time.deltaTime*240;}
                if( !(Flyer.speed >= 0) ){Flyer.speed = 0;}
                // In the air with no throttle button held, a speed within 5 of 700 snaps to 700,
                // so the 240-per-second drift below does not overshoot back and forth.
                if( groundtrigger.triggered == 0 && !Input.GetButton ("Fire1") && !Input.GetButton ("Fire2") && !(Flyer.speed <= 695) && !(Flyer.speed >= 705) ){Flyer.speed = 700;}
                
                // With no throttle button held and speed above 595, speed drifts toward 700 at 240
                // per second from either side.
                if(!Input.GetButton ("Fire1") && !Input.GetButton ("Fire2") && !(Flyer.speed <= 595) && !(Flyer.speed >= 700)) {Flyer.speed += Time.deltaTime*240;}
                if(!Input.GetButton ("Fire1") && !Input.GetButton ("Fire2") && !(Flyer.speed <= 595) && !(Flyer.speed <= 700)) {Flyer.speed -= Time.deltaTime*240;}
				
                transform.Translate(0, uplift*Time.deltaTime/10, 0); 
               
				 //rising of planes if speed is high
				uplift = -700+Flyer.speed;
                if( groundtrigger.triggered == 1 && !(this.uplift >= 0) ) {this.uplift = 0;}
				
				//plane will fall if there is not enough speed
                if(!(Flyer.speed >= 595)) 
                  {
                   if(sensorfront.triggered==0 && sensorrear.triggered==1) {transform.Rotate(Time.deltaTime * 20, 0, 0);}
                   if(sensorfront.triggered==1 && sensorrear.triggered==0) {transform.Rotate(Time.deltaTime * -20, 0, 0);}
                   if(sensorfrontup.triggered==1) {transform.Rotate(Time.deltaTime * -20, 0, 0);}
                   if( groundtrigger.triggered == 0) {transform.Translate(0, pseudogravitation*Time.deltaTime/10, 0);}
                  }
				
               if(Input.GetKey ("1")) {
                               var pos = transform.position;
                               pos.y = 200;
                               transform.position = pos;
                               Flyer.speed = 700;                             
                            }
               }
		
			// gameflow-controlling
		
			//borders - vice versa map
			if( transform.position.x >= 900.0f){var pos = transform.position; pos.x = 0; transform.position = pos;
            }
			else if(transform.position.x <= -900.0f){var pos = transform.position; pos.x = 900.0f; transform.position = pos;
            }
			else if(transform.position.z >= 900.0f){var pos = transform.position; pos.z = 0; transform.position = pos;
            }
			else if(transform.position.z <= -900.0f){var pos = transform.position; pos.z = 900.0f; transform.position = pos;
            }
			
			//charheight
			if(Flyer.positiony > 1000) {var pos = transform.position; pos.y = 1000; transform.position = pos;}
			
    }
	   
    // collider
	public void OnCollisionEnter(Collision collision) {
		// Only the first hit while airborne counts. At speed 700, for example, crashforce becomes
		// 7,000,000, speed drops to 0, gravity turns on and the crash state starts.
		if(groundtrigger.triggered == 0){
			groundtrigger.triggered = 1;
            crashforce = (int)(Flyer.speed*10000);
            speed = 0;
            Flyer.gameover = 1; 
            rigidbody.useGravity = true;
		}
    } 
	
	
}
