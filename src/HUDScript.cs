/*
 * Builds and drives the jet's HUD: a scrolling compass tape made from pooled major, minor and
 * label objects, altitude and speed readouts, a carrier marker created once in Start, and enemy
 * markers rebuilt by ScanEnmeyCreateMarkers. Start creates every pooled object under BearingParent
 * and must run before Update. Each frame, Update hides all nine tape objects, then places and
 * re-enables only those inside the 20-degree window around the heading. The marker objects run
 * their own per-frame logic in HUDCarrierMarker and HUDEnemyMarker.
 */
using UnityEngine;

public class HUDScript : MonoBehaviour {
    public GameObject Jet;
    private float JetCurrentHeading;
    public GameObject BearingParent;
    public GameObject BearingMarker;
    public GameObject MinMarkerPreFab;
    public GameObject MajMarkerPreFab;
    public GameObject MajMarkerTextPreFab;
    public GameObject HUDAltTextPreFab;
    public GameObject HUDSpeedTextPreFab;
    private TextMesh HUDAltTextMesh;
    private TextMesh HUDSpeedTextMesh;
    private GameObject HUDAltText;
    private GameObject HUDSpeedText;
    /// <summary>
    /// Three of each kind suffice. The tape draws five consecutive multiples of 5, which alternate
    /// between tens and fives, so at most three of either kind appear.
    /// </summary>
    private GameObject[] MajMarkers = new GameObject[3];
    private GameObject[] MajTextMarkers = new GameObject[3];
    private GameObject[] MinMarkers = new GameObject[3];
    private TextMesh[] MajMarkerTextPreFabTextMesh = new TextMesh[3];
    private float kBearingPointsOffset = 1f;
    private float kBearingWidth = 60; // each one should be 5 degrees apart
    private float kDegreeWidth = 20; // How many degrees are on the whole compass.
    private float kMaxBearingMarkers = 5f; // How many bearings are displayed at any given time.
    /// <summary>
    /// Integer division gives 3, so one degree spans three local units along the tape.
    /// </summary>
    private float PixelsPerDegree = 60/20;
    /// <summary>
    /// This is the local x of the tape's left end: BearingMarker's x minus half of kBearingWidth,
    /// set in Start.
    /// </summary>
    private float kBearingOffSet;
    public GameObject HUDEnemeyMarkerPrefab;
    private GameObject[] HUDEnemeyMarkers;
    private GameObject[] targets;
    public GameObject HUDCarrierMarkerPrefab;
    private GameObject HUDCarrierMarkers;
    private GameObject HUDCarrierMarkerTarget;
    private float scanTime = 0;
    /// <summary>
    /// Replaces the whole enemy marker set. It destroys the previous markers, then creates one
    /// marker under BearingParent for each object tagged enemy, binds it to that target with this
    /// object as creator, and switches its GUITexture on. With no enemies the array ends up empty.
    /// </summary>
    virtual public void ScanEnmeyCreateMarkers(){
               
          if(HUDEnemeyMarkers != null){
               for(var i = 0; i < HUDEnemeyMarkers.Length; i++){
                    Destroy(HUDEnemeyMarkers[i]);
               }
          }
          targets = GameObject.FindGameObjectsWithTag("enemy");
          HUDEnemeyMarkers = new GameObject[targets.Length];
          var hudCount = 0;
          foreach(GameObject target in targets){
               print("Crating enmey markers");
               HUDEnemeyMarkers[hudCount] = (GameObject)Instantiate(HUDEnemeyMarkerPrefab, new Vector3(0, 0, 0), Quaternion.identity);
               HUDEnemeyMarkers[hudCount].transform.parent = BearingParent.transform;
               ((HUDEnemyMarker)HUDEnemeyMarkers[hudCount].GetComponent(typeof(HUDEnemyMarker))).target = target.transform;
               ((HUDEnemyMarker)HUDEnemeyMarkers[hudCount].GetComponent(typeof(HUDEnemyMarker))).creator = this.gameObject.transform;
               ((GUITexture)HUDEnemeyMarkers[hudCount].GetComponent(typeof(GUITexture))).enabled = true;
               hudCount++;
          }
     }
     virtual public void Start () {
          var GOJet = GameObject.FindWithTag("mainJet");
          HUDCarrierMarkerPrefab = (GameObject)Resources.Load("HUDCarrierMarker");
          if(HUDCarrierMarkerPrefab){
               // On these two missions the marker points at the helipad, elsewhere at the
               // arrestor. If the prefab or the named object isn't found, no carrier marker
               // exists.
               if(MainScript.currentMission == "mission4.3" || MainScript.currentMission == "mission4.4"){
                    HUDCarrierMarkerTarget = GameObject.Find("DDGHeliPad");
               }else{
                    HUDCarrierMarkerTarget = GameObject.Find("Arrestor3");
               }
               if(HUDCarrierMarkerTarget){
                    HUDCarrierMarkers = (GameObject)Instantiate(HUDCarrierMarkerPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                    HUDCarrierMarkers.transform.parent = BearingParent.transform;
                    ((HUDCarrierMarker)HUDCarrierMarkers.GetComponent(typeof(HUDCarrierMarker))).target = HUDCarrierMarkerTarget.transform;
                    ((HUDCarrierMarker)HUDCarrierMarkers.GetComponent(typeof(HUDCarrierMarker))).creator = GOJet.transform;
               }
          }
          kBearingOffSet = BearingMarker.transform.localPosition.x - kBearingWidth / 2;
          for(var i = 0; i < 3; i++){
               MajMarkers[i] = (GameObject)Instantiate(MajMarkerPreFab, new Vector3(0,0,0), Quaternion.identity);
               // World y and z are set before parenting because assigning a parent keeps the world
               // position. The local z is then forced to 61 and the rotation zeroed, so all tape
               // parts share one plane.
               var bearingOffSetY = BearingMarker.transform.position.y + .85f;
               var majMOldPos = MajMarkers[i].transform.position;
               majMOldPos.y = bearingOffSetY;
               MajMarkers[i].transform.position = majMOldPos;
               MajMarkers[i].transform.parent = BearingParent.transform;
               MajMarkers[i].transform.localEulerAngles = new Vector3(0,0,0);
               var majMarker = MajMarkers[i].transform.localPosition;
               majMarker.z = 61;
               MajMarkers[i].transform.localPosition = majMarker;
               MajTextMarkers[i] = (GameObject)Instantiate(MajMarkerTextPreFab, new Vector3(0,0,0), Quaternion.identity);

               var bearingOffSetMTextY = BearingMarker.transform.position.y + 6f;
               var tempMTextPos = MajTextMarkers[i].transform.position;
               tempMTextPos.y = bearingOffSetMTextY;
               MajTextMarkers[i].transform.position = tempMTextPos;
               var bearingOffSetMTextZ = BearingMarker.transform.position.z;
               var tempMTextPos2 = MajTextMarkers[i].transform.position;
               tempMTextPos2.z = bearingOffSetMTextZ;
               MajTextMarkers[i].transform.position = tempMTextPos2;
               MajTextMarkers[i].transform.parent = BearingParent.transform;
               MajMarkerTextPreFabTextMesh[i] = (TextMesh)MajTextMarkers[i].GetComponent(typeof(TextMesh));
               MajTextMarkers[i].transform.localEulerAngles = new Vector3(0,0,0);
               var majText = MajTextMarkers[i].transform.localPosition;
               majText.z = 61;
               MajTextMarkers[i].transform.localPosition = majText;

               MinMarkers[i] = (GameObject)Instantiate(MinMarkerPreFab, new Vector3(0,0,0), Quaternion.identity);
               var bearingOffSetMinY = BearingMarker.transform.position.y + .85f;
               var tempMinPos = MinMarkers[i].transform.position;
               tempMinPos.y = bearingOffSetMinY;
               MinMarkers[i].transform.position = tempMinPos;
               var bearingOffSetMinZ = BearingMarker.transform.position.z;
               var tempMinPos2 = MinMarkers[i].transform.position;
               tempMinPos2.z = bearingOffSetMinZ;
               MinMarkers[i].transform.position = tempMinPos2;
               MinMarkers[i].transform.parent = BearingParent.transform;
               MinMarkers[i].transform.localEulerAngles = new Vector3(0,0,0);
               var minMarker = MinMarkers[i].transform.localPosition;
               minMarker.z = 61;
               MinMarkers[i].transform.localPosition = minMarker;
          }
          // The altitude readout sits at local (30, 10, 61) and the speed readout at (-20, 10,
          // 61), both with the parent's rotation.
          HUDAltText = (GameObject)Instantiate(HUDAltTextPreFab, new Vector3(0,0,0), Quaternion.identity);
          HUDAltText.transform.parent = BearingParent.transform;
          var altPos = HUDAltText.transform.localPosition;
          altPos.y = 10;
          HUDAltText.transform.localPosition = altPos;
          var altPos1 = HUDAltText.transform.localPosition;
          altPos1.x = 30;
          HUDAltText.transform.localPosition = altPos1;
          var altPos2 = HUDAltText.transform.localPosition;
          altPos2.z = 61;
          HUDAltText.transform.localPosition = altPos2;
          HUDAltText.transform.localRotation = Quaternion.identity;
          HUDAltTextMesh = (TextMesh)HUDAltText.GetComponent(typeof(TextMesh));
          HUDSpeedText = (GameObject)Instantiate(HUDSpeedTextPreFab, new Vector3(0,0,0), Quaternion.identity);
          HUDSpeedText.transform.parent = BearingParent.transform;
          var speedPos = HUDSpeedText.transform.localPosition;
          speedPos.y = 10;
          HUDSpeedText.transform.localPosition = speedPos;
          var speedPos1 = HUDSpeedText.transform.localPosition;
          speedPos1.x = -20;
          HUDSpeedText.transform.localPosition = speedPos1;
          var speedPos2 = HUDSpeedText.transform.localPosition;
          speedPos2.z = 61;
          HUDSpeedText.transform.localPosition = speedPos2;
          HUDSpeedText.transform.localRotation = Quaternion.identity;
          HUDSpeedTextMesh = (TextMesh)HUDSpeedText.GetComponent(typeof(TextMesh));
     }
     /// <summary>
     /// Returns a non-negative remainder, unlike C#'s %: mod(-5, 360) gives 355 rather than -5. A
     /// zero n throws DivideByZeroException.
     /// </summary>
     virtual public int mod(int a, int n){
          return ((a % n) + n) % n;
     }
     virtual public void Update () {
          JetCurrentHeading = Jet.transform.localEulerAngles.y;
          HUDAltTextMesh.text = "" + Mathf.Floor(JetController.height);
          HUDSpeedTextMesh.text = "" + Mathf.Floor(Jet.rigidbody.velocity.magnitude * 1.9438444924574f);
          // Every tape object is hidden here; the loop below re-enables only those it places, so
          // objects left over from the last frame never linger.
          if(MajMarkers[0].active){
               MajMarkers[0].active = false;
          }
          if(MajMarkers[1].active){
               MajMarkers[1].active = false;
          }
          if(MajMarkers[2].active){
               MajMarkers[2].active = false;
          }
          
          if(MajTextMarkers[0].active){
               MajTextMarkers[0].active = false;
          }
          if(MajTextMarkers[1].active){
               MajTextMarkers[1].active = false;
          }
          if(MajTextMarkers[2].active){
               MajTextMarkers[2].active = false;
          }
          if(MinMarkers[0].active){
               MinMarkers[0].active = false;
          }
          if(MinMarkers[1].active){
               MinMarkers[1].active = false;
          }
          if(MinMarkers[2].active){
               MinMarkers[2].active = false;
          }
          var currMarker = 0;
          var majCurrentMarker = 0; // Major markers are either 5 units apart.
          // The tape starts 10 degrees left of the heading. The int cast truncates toward zero, so
          // heading 47.3 gives 37.
          var currentBearingVal = (int)(JetCurrentHeading - (kDegreeWidth / 2));
          var lowerBearing = currentBearingVal;
          // Figure out how many minor markers we need to skip
          lowerBearing = (int)Mathf.Floor(mod(lowerBearing,360));
          currentBearingVal = (int)mod(currentBearingVal, 360);
          // Moves the start up to the next multiple of 5: 37 becomes roundUp(38, 5) = 40. A value
          // already on a multiple, such as 355, is kept.
          if(Mathf.Floor(mod(currentBearingVal, 5)) != 0){
               currentBearingVal = roundUp(currentBearingVal + 1, 5);
          }
          var currentXOffSet = 0;
          // Trace for heading 47.3: lower bound 37, then marks at 40, 45, 50, 55 and 60, which sit
          // 3, 8, 13, 18 and 23 degrees in. That gives x offsets of 9, 24, 39, 54 and 69 from
          // kBearingOffSet, with majors and labels at 40, 50 and 60.
          for(var i = 0; i < kMaxBearingMarkers; i++){
               GameObject currMark = null;
               currentBearingVal = (int)mod(currentBearingVal, 360);
               var upperGrad = currentBearingVal;
               var lowwerGrad = lowerBearing;
               // The gap from the previous mark is taken modulo 360 so the tape wraps. At heading
               // 5 the tape starts at 355; the next mark, 360, wraps to 0, and mod(0 - 355, 360)
               // adds 5.
               var addedOffset = mod(upperGrad - lowwerGrad, 360);
               currentXOffSet = currentXOffSet + (int)addedOffset;
               // Multiples of 10 get a major tick plus a space-padded three-character label; other
               // multiples of 5 get a minor tick. Each kind takes the next unused object from its
               // pool.
               if(mod(currentBearingVal, 10) != 0){ // Draw a short line
                   currMark = MinMarkers[currMarker];
                   currMarker = currMarker + 1;
               }else{
                   if(!MajTextMarkers[majCurrentMarker].active){
                        MajTextMarkers[majCurrentMarker].active = true;
                   }
                   // Labels sit 2.25 units left of their tick.
                   var offsetHere = ((kBearingOffSet + (currentXOffSet * PixelsPerDegree)) - 2.25f);
                   var majText = MajTextMarkers[majCurrentMarker].transform.localPosition;
                   majText.x = offsetHere;
                   MajTextMarkers[majCurrentMarker].transform.localPosition = majText;
                   MajMarkerTextPreFabTextMesh[majCurrentMarker].text = pad2(currentBearingVal, 3);
                   currMark = MajMarkers[majCurrentMarker];
                   majCurrentMarker = majCurrentMarker + 1;
               }
               if(!currMark.active){
                    currMark.active = true;
               }
               var offSet = kBearingOffSet + (currentXOffSet * PixelsPerDegree);
               var currMarkPos = currMark.transform.localPosition;
               currMarkPos.x = offSet;
               currMark.transform.localPosition = currMarkPos;
               lowerBearing = (int)Mathf.Floor(currentBearingVal);
               // Steps to the next multiple of 5; the +1 stops a value already on a multiple from
               // returning itself.
               currentBearingVal = (int)Mathf.Floor(roundUp(currentBearingVal + 1, 5));
          }
     }
     /// <summary>
     /// Left-pads with spaces to the given length: 7 with length 3 gives "  7". Text that is
     /// already long enough comes back unchanged.
     /// </summary>
     virtual public string pad2(object number, int length){
          var temp = "" + number;
          while(temp.Length < length){ 
               temp = " " + temp; 
          }
          return temp;
     }
     virtual public string pad(object number, int length){
          var temp = "" + number;
          while (temp.Length < length){ 
               temp = "0" + temp; 
          }
          return temp;
     }
     /// <summary>
     /// Returns the next multiple at or above numToRound for non-negative input: roundUp(41, 5) =
     /// 45 and roundUp(45, 5) = 45. A zero multiple returns the input unchanged.
     /// </summary>
     virtual public int roundUp(int numToRound, int multiple) 
     {
          if(multiple == 0){ return numToRound; }
          var remainder = numToRound % multiple;
          if(remainder == 0){
               return numToRound;
          }
          return numToRound + multiple - remainder;
     }
}
