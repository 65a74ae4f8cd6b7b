/*
 * Sets up a flight scene and runs it. Awake chooses an objective helper for the mission. It then
 * calls Awake2, which shows or hides the touch joystick and calls InitScence to spawn the saved
 * aircraft choice, wire it up and arm it. After that Awake lays out the HUD in CreateGUI, applies
 * the day or night setup, and starts DelayedGraphicsAdjust, which averages the frame rate Update
 * samples and may lower quality. Update also keeps the sea under the jet, and the static fields
 * hold scene-wide state such as the spawned Jet, the mission name and the day and pause flags.
 */
using UnityEngine;
using System;

[Serializable]
public class MainScript : MonoBehaviour {
    public Material daySkybox;
    public Material nightSkybox;

    public static int numEnmey = 1;
    /// <summary>
    /// Read by Awake to choose between the day and night skybox, sea and lights.
    /// </summary>
    public static bool day = true;
    /// <summary>
    /// Compared against fixed mission names in Awake, StartReplay and the mission checks, and used
    /// as the PlayerPrefs key that ShowGameWinMsg sets to 1.
    /// </summary>
    public static string currentMission;
    public GameObject seaObject;
    public GameObject seaShader;
    public GameObject nightSeaPrefab;
    public GameObject guiGlideScopeIndicator;
    public GameObject dayLights;
    public GameObject nightLights;
    public GameObject cvnNightLights;
    public GameObject playerNightLights;
    public GameObject playerStartPoint;

    /// <summary>
    /// Set by InitScence to the spawned aircraft; while it is null, Update leaves the sea where it
    /// is.
    /// </summary>
    public static GameObject Jet;
    public GameObject HornetPreFab;
    public GameObject JSFPreFab;
    public GameObject TomcatPreFab;
    public GameObject HawkeyePreFab;
    public GameObject FlankersPreFab;
    public GameObject GoshawkPreFab;
    public GameObject SeahawkPreFab;
    public GameObject SeaknightPreFab;
    public GameObject ruddlePedalLeft;
    public GameObject ruddlePedalRight;
    public GameObject moveJoystick;
    public GameObject playerRearLeftLights;
    public GameObject playerRearRightLights;

    public GUIStyle btnHelpStyle;
    public GUIText WeaponText;
    public GUITexture weaponButton;
    public GUITexture flareButton;
    public GUITexture fireButton;
    public GUIText fireTextButton;
    public GUITexture gearButton;
    public GUITexture radarButton;
    public GUITexture launchButton;
    public GUITexture missileIncomingButton;
    public GameObject throttleControl;
    public GameObject throttleLeverControl;
    public GUITexture menuButton;
    public GUITexture pauseButton;
    public GUITexture restartButton;
    public GUITexture muteBtn;
    public GUITexture helpBtn;
    public GUIText wiresMissed;
    public GUIText incomingMissile;
    public GUIText deployCounterMeasures;
    public GameObject ObjectiveHelp;
    public GameObject ObjectiveHelpDDG;
    public GameObject ObjectiveDrone;
    public GameObject wake;
    public GUIText TiltControl;
    public GUIText JoystickControl;
    public Joystick joystickControlObject;

    public GUITexture pauseBtn;
    public GUIText weaponTitle;
    public GUITexture fireBtn;
    public GameObject GunWeapon;
    public GameObject Aim9Weapon;
    public static bool gunsOnlyMission;

    public float hSbarValue = 0.0f;
    public GUIStyle hSbarValueStyle;

    int selected = -1;
    float scrollVelocity = 0;
    float timeTouchPhaseEnded;
    float previousDelta = 0f;
    float inertiaDuration = 0.5f;

    /// <summary>
    /// Flipped by Pause and Pause2; only Pause also changes Time.timeScale.
    /// </summary>
    public static bool paused;
    public bool disablePause;

    public GameObject WinGUI;
    public GUIText WinMsg;
    public GUIText WireMsg;
    public GUITexture AwardGraphic;

    public Camera ddgreplayCamera;
    public Camera replayCamera;
    public GUITexture replayOverlay;
    public GUIText ReplayText;

    /// <summary>
    /// Update moves the sea once the jet is more than the difference of these two distances from it
    /// (20000 - 5000 = 15000) on x or z.
    /// </summary>
    float kCameraMaxDistance = 5000;
    float kTerrainDistance = 20000;

    /// <summary>
    /// Set from the loaded level index in InitScence; being static, it keeps its last value for
    /// level indices other than 1, 2 and 4.
    /// </summary>
    public static bool StartOnCarrierDeck;

    /// <summary>
    /// Defaults to 0 and is set to 1 after the first recentring of the sea in Update.
    /// </summary>
    float terMul;

    public void PlayWinSound() {
        WinSound.Play();
    }

    public Font weaponSmallFont;

    public AudioSource WinSound;

    /// <summary>
    /// Waits, averages the sampled frame rates, and lowers quality by one step if the average is
    /// under 20: Simple becomes Fast and Fast becomes Fastest, while other levels stay as they are.
    /// For example, 100 sampled frames whose rates add up to 1500 give an average of 15, so Simple
    /// drops to Fast. WaitForSeconds runs on scaled time, so while Pause holds timeScale at 0 the
    /// wait does not finish.
    /// </summary>
    public System.Collections.IEnumerator DelayedGraphicsAdjust(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        print("DelayedGraphicsAdjust");
        // Averages the per-frame rates gathered by Update while samplingFrameRate was true. If no
        // frame ran before the wait ended, fps_updates is zero and the float division gives NaN,
        // which fails the >= 20 test and so lowers quality.
        print("avg fps = " + (avg_f_fps / fps_updates));
        // The test is negated so that a NaN average, which fails every comparison, also lowers
        // quality.
        if (!((avg_f_fps / fps_updates) >= 20)) {
            //adjust
            print("adjust quality as selected option not approprate");
            print("Before QualitySettings = " + QualitySettings.currentLevel);
            if (QualitySettings.currentLevel == QualityLevel.Simple)
                QualitySettings.currentLevel = QualityLevel.Fast;
            else if (QualitySettings.currentLevel == QualityLevel.Fast)
                QualitySettings.currentLevel = QualityLevel.Fastest;
            print("After QualitySettings = " + QualitySettings.currentLevel );
        }
        // Ends sampling so that Update stops adding to the sums; nothing in this class turns
        // sampling back on.
        samplingFrameRate = false;
    }

    /// <summary>
    /// Starts true, so Update samples from the first frame until DelayedGraphicsAdjust finishes.
    /// </summary>
    bool samplingFrameRate = true;
    float m_fps;
    float avg_f_fps;
    float fps_updates;
    int x;
    public GameObject scenery;
    public GameObject cvnExtraObjects;
    public GameObject SceneryLoadPoint;
    public GameObject SceneryPrefab;

    /// <summary>
    /// Each frame, samples the frame rate while samplingFrameRate is set, and recentres the sea
    /// under the jet once it moves far enough from where the sea was last placed.
    /// </summary>
    public void Update() {
        if (samplingFrameRate) {
            // If timeScale is 0 during sampling, deltaTime is 0 and the float division gives
            // infinity, which makes the average infinite and keeps quality unchanged.
            m_fps = 1 / Time.deltaTime;
            avg_f_fps += m_fps;
            fps_updates += 1;
        }
        if (seaObject != null && Jet != null) {
            // The limit is (20000 - 5000) = 15000 from the sea on either axis once terMul is 1.
            // While terMul is 0 the limit is 0, so the first frame with any offset from the sea
            // moves it.
            if (Mathf.Abs(Jet.transform.localPosition.z - seaObject.transform.localPosition.z) > Mathf.Abs(kTerrainDistance - kCameraMaxDistance) * terMul ||
                Mathf.Abs(Jet.transform.localPosition.x - seaObject.transform.localPosition.x) > Mathf.Abs(kTerrainDistance - kCameraMaxDistance) * terMul
                ) {
                // z and x are written in two steps, each re-reading the position, and y is kept.
                // Example: with the sea at (0, y, 0), the jet at x 16000, z 0 and terMul 1, 16000
                // > 15000, so the sea moves to (16000, y, 0).
                Vector3 seaPosition = seaObject.transform.localPosition;
                seaPosition.z = Jet.transform.localPosition.z;
                seaObject.transform.localPosition = seaPosition;
                seaPosition = seaObject.transform.localPosition;
                seaPosition.x = Jet.transform.localPosition.x;
                seaObject.transform.localPosition = seaPosition;
                // Setting the multiplier gives the limit its full band, so the sea is moved once per
                // band of distance from where it now lies and not on every frame.
                terMul = 1.0f;
            }
        }
    }

    /// <summary>
    /// Maps the loaded level index to the deck start: 1 starts airborne, while 2 and 4 start on the
    /// carrier.
    /// </summary>
    public void InitScence() {
        if (Application.loadedLevel == 1)
            StartOnCarrierDeck = false;
        else if (Application.loadedLevel == 2)
            StartOnCarrierDeck = true;
        else if (Application.loadedLevel == 4)
            StartOnCarrierDeck = true;

        // GetInt returns 0 when the key was never saved, so the Hornet prefab is the default;
        // indices 0 to 7 each pick one prefab, and the order does not follow the field order.
        float aircraftIndex = PlayerPrefs.GetInt("selectedAircraftIndex");
        Vector3 startPosition = playerStartPoint.transform.position;
        Quaternion startRotation = playerStartPoint.transform.rotation;
        if (aircraftIndex == 0)
            Jet = (GameObject)Instantiate(HornetPreFab, startPosition, startRotation);
        else if (aircraftIndex == 1)
            Jet = (GameObject)Instantiate(TomcatPreFab, startPosition, startRotation);
        else if (aircraftIndex == 2)
            Jet = (GameObject)Instantiate(JSFPreFab, startPosition, startRotation);
        else if (aircraftIndex == 3)
            Jet = (GameObject)Instantiate(HawkeyePreFab, startPosition, startRotation);
        else if (aircraftIndex == 4)
            Jet = (GameObject)Instantiate(FlankersPreFab, startPosition, startRotation);
        else if (aircraftIndex == 5)
            Jet = (GameObject)Instantiate(GoshawkPreFab, startPosition, startRotation);
        else if (aircraftIndex == 6)
            Jet = (GameObject)Instantiate(SeahawkPreFab, startPosition, startRotation);
        else if (aircraftIndex == 7)
            Jet = (GameObject)Instantiate(SeaknightPreFab, startPosition, startRotation);

        // Parenting to the start point comes first; a carrier-deck start re-parents the jet to the
        // object named "CVN", so it is carried with that object.
        Jet.transform.parent = playerStartPoint.transform;
        JetController jetController = (JetController)Jet.GetComponent(typeof(JetController));
        jetController.sea = seaObject;
        // GetComponentInChildren checks the root object first, so this can be the same controller
        // as jetController when the root has one.
        JetController childController = (JetController)Jet.GetComponentInChildren(typeof(JetController));
        if (!StartOnCarrierDeck) {
            JetController.OnCatapult = false;
        } else {
            launchButton.guiTexture.enabled = true;
            Jet.transform.parent = GameObject.Find("CVN").transform;
            // Starts HookUp with no delay on the found controller and marks the jet as on the
            // catapult for the deck start.
            childController.StartCoroutine(childController.HookUp(0f));
            JetController.OnCatapult = true;
        }
        jetController.moveJoystick = joystickControlObject;
        jetController.CarrierLaunchBtn = launchButton.gameObject;
        // Weapons are loaded only when an object named "WeaponMounts" exists in the scene. The gun
        // goes on mount m0 with the arguments 520 and 0, and, unless the mission is guns-only,
        // Aim9Weapon goes on each of mounts m1 to m6 with 1 and 1.
        if (GameObject.Find("WeaponMounts") != null) {
            jetController.LoadWeapon(GunWeapon, "m0", 520, 0);
            if (!gunsOnlyMission) {
                jetController.LoadWeapon(Aim9Weapon, "m1", 1, 1);
                jetController.LoadWeapon(Aim9Weapon, "m2", 1, 1);
                jetController.LoadWeapon(Aim9Weapon, "m3", 1, 1);
                jetController.LoadWeapon(Aim9Weapon, "m4", 1, 1);
                jetController.LoadWeapon(Aim9Weapon, "m5", 1, 1);
                jetController.LoadWeapon(Aim9Weapon, "m6", 1, 1);
            }
        }
    }

    public void Awake2() {
        // A positive "nottiltcontrol" preference shows the on-screen joystick; a missing key reads
        // as 0, so the joystick is hidden.
        if (PlayerPrefs.GetInt("nottiltcontrol") > 0)
            moveJoystick.gameObject.active = true;
        else
            moveJoystick.gameObject.active = false;
        // Aircraft setup runs here, before Awake calls CreateGUI and the day or night setup.
        InitScence();
    }

    /// <summary>
    /// Turns off the object named "Camera" and turns on one replay camera: the DDG camera for
    /// mission4.3 and mission4.4, the other replay camera for every other mission.
    /// </summary>
    public void StartReplay() {
        replayOverlay.enabled = true;
        GameObject.Find("Camera").gameObject.active = false;
        if (currentMission == "mission4.3" || currentMission == "mission4.4")
            ddgreplayCamera.gameObject.active = true;
        else
            replayCamera.gameObject.active = true;
    }

    public bool IsCarrierMission() {
        return currentMission == "mission4.1" || currentMission == "mission4.2";
    }

    public bool IsFlankersMission() {
        // mission4.3 counts here and also uses the DDG replay camera in StartReplay.
        return currentMission == "mission5.1" || currentMission == "mission5.2" || currentMission == "mission4.3";
    }

    /// <summary>
    /// Shows the win panel only when the jet is alive and the mission is mission4.1 or mission4.2.
    /// The panel hides the button, fire and throttle groups and is removed 5 seconds later. The
    /// mission is recorded as done in PlayerPrefs in every case, even when no panel is shown.
    /// </summary>
    public void ShowGameWinMsg(string WinMsgText, string WireNumText, bool ShowGraphic) {
        if (JetController.jetAlive) {
            if (IsCarrierMission()) {
                if (ShowGraphic)
                    AwardGraphic.enabled = true;
                else
                    AwardGraphic.enabled = false;
                WinMsg.text = WinMsgText;
                WireMsg.text = WireNumText;
                // Each control group is looked up by name and deactivated only if it is found, so
                // scenes without one of them still work.
                if (GameObject.Find("GUIBUttons"))
                    GameObject.Find("GUIBUttons").SetActiveRecursively(false);
                if (GameObject.Find("Fire"))
                    GameObject.Find("Fire").SetActiveRecursively(false);
                if (GameObject.Find("Throttle"))
                    GameObject.Find("Throttle").SetActiveRecursively(false);
                // The removal coroutine uses scaled time, so pausing keeps the panel up longer.
                StartCoroutine(DelayedRemoveWinGUI(5f));
                WinGUI.SetActiveRecursively(true);
            }
        }
        PlayerPrefs.SetInt(currentMission, 1);
    }

    public void HideGameWinMsg() {
    }

    /// <summary>
    /// Shows the award graphic after waitTime seconds of scaled time.
    /// </summary>
    public System.Collections.IEnumerator ShowAward(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        AwardGraphic.enabled = true;
    }

    public System.Collections.IEnumerator DelayedRemoveWinGUI(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        WinGUI.SetActiveRecursively(false);
    }

    /// <summary>
    /// Flips only the pause flag and leaves timeScale alone, so the game keeps running unless other
    /// code reads the flag.
    /// </summary>
    public void Pause2() {
        if (!paused)
            paused = true;
        else
            paused = false;
    }

    /// <summary>
    /// A timeScale of 0 stops scaled time, so deltaTime is 0 and the WaitForSeconds coroutines in
    /// this class stall until the game is unpaused.
    /// </summary>
    public void Pause() {
        if (!paused) {
            Time.timeScale = 0f;
            paused = true;
        } else {
            Time.timeScale = 1f;
            paused = false;
        }
    }

    /// <summary>
    /// Lays out the HUD GUITextures, dividing sizes by a scale of 1.5 on screens at most 480 wide
    /// and 1 otherwise. Positions are pixel offsets measured from half the screen size. Example:
    /// for a 480 by 320 screen, the pause button gets x = -(240 - 32 / 1.5) ≈ -218.7 and y = 160 -
    /// 70 + 25 = 115.
    /// </summary>
    public void CreateGUI() {
        float scale = 0;
        if (Screen.width <= 480)
            scale = 1.5f;
        else
            scale = 1;
        float topOffset = 70f;
        // The rudder pedals shrink by 1.8 on small screens and are left as they are otherwise.
        float pedalDivisor = scale != 1 ? 1.8f : 1;
        Rect inset;
        Vector2 offset;

        inset = pauseBtn.pixelInset;
        inset.x = -(Screen.width / 2f - 32 / scale);
        pauseBtn.pixelInset = inset;
        inset = pauseBtn.pixelInset;
        inset.y = Screen.height / 2f - topOffset + (scale != 1 ? 25 : 1);
        pauseBtn.pixelInset = inset;

        // launchButton.guiTexture is the same component as launchButton, so these lines resize the
        // launch button before it is positioned from its new width.
        inset = launchButton.guiTexture.pixelInset;
        inset.width = launchButton.guiTexture.pixelInset.width / scale;
        launchButton.guiTexture.pixelInset = inset;
        inset = launchButton.guiTexture.pixelInset;
        inset.height = launchButton.guiTexture.pixelInset.height / scale;
        launchButton.guiTexture.pixelInset = inset;
        inset = launchButton.pixelInset;
        inset.x = Screen.width / 2f - launchButton.pixelInset.width / 2 - 10 / scale;
        launchButton.pixelInset = inset;
        inset = launchButton.pixelInset;
        inset.y = Screen.height / 1.7f - launchButton.pixelInset.width * 2;
        launchButton.pixelInset = inset;

        inset = radarButton.pixelInset;
        // The radar shrinks more than the other buttons, by 1.22 at scale 1 or 1.72 at scale 1.5.
        inset.width = radarButton.pixelInset.width / (scale + 0.22f);
        radarButton.pixelInset = inset;
        inset = radarButton.pixelInset;
        inset.height = radarButton.pixelInset.height / (scale + 0.22f);
        radarButton.pixelInset = inset;

        inset = throttleControl.guiTexture.pixelInset;
        // x is set from the unscaled width, because the throttle is resized only afterwards.
        inset.x = throttleControl.guiTexture.pixelInset.width / 2;
        throttleControl.guiTexture.pixelInset = inset;
        inset = throttleControl.guiTexture.pixelInset;
        inset.width = throttleControl.guiTexture.pixelInset.width / scale;
        throttleControl.guiTexture.pixelInset = inset;
        inset = throttleControl.guiTexture.pixelInset;
        inset.height = throttleControl.guiTexture.pixelInset.height / scale;
        throttleControl.guiTexture.pixelInset = inset;

        inset = throttleLeverControl.guiTexture.pixelInset;
        inset.width = throttleLeverControl.guiTexture.pixelInset.width / scale;
        throttleLeverControl.guiTexture.pixelInset = inset;
        inset = throttleLeverControl.guiTexture.pixelInset;
        inset.height = throttleLeverControl.guiTexture.pixelInset.height / scale;
        throttleLeverControl.guiTexture.pixelInset = inset;

        inset = gearButton.pixelInset;
        // The gear button copies the pause button's x before the pause button is resized, so the
        // copied x is the one set at the top of this method.
        inset.x = pauseBtn.pixelInset.x;
        gearButton.pixelInset = inset;
        inset = gearButton.pixelInset;
        inset.y = -(Screen.height / 2f) + 26;
        gearButton.pixelInset = inset;

        inset = pauseBtn.pixelInset;
        inset.width = pauseBtn.pixelInset.width / scale;
        pauseBtn.pixelInset = inset;
        inset = pauseBtn.pixelInset;
        inset.height = pauseBtn.pixelInset.height / scale;
        pauseBtn.pixelInset = inset;

        inset = gearButton.pixelInset;
        inset.width = gearButton.pixelInset.width / scale;
        gearButton.pixelInset = inset;
        inset = gearButton.pixelInset;
        inset.height = gearButton.pixelInset.height / scale;
        gearButton.pixelInset = inset;

        inset = flareButton.pixelInset;
        inset.width = flareButton.pixelInset.width / scale;
        flareButton.pixelInset = inset;
        inset = flareButton.pixelInset;
        inset.height = flareButton.pixelInset.height / scale;
        flareButton.pixelInset = inset;

        inset = weaponButton.pixelInset;
        inset.width = weaponButton.pixelInset.width / scale;
        weaponButton.pixelInset = inset;
        inset = weaponButton.pixelInset;
        inset.height = weaponButton.pixelInset.height / scale;
        weaponButton.pixelInset = inset;

        inset = fireButton.pixelInset;
        inset.width = fireButton.pixelInset.width / scale;
        fireButton.pixelInset = inset;
        inset = fireButton.pixelInset;
        inset.height = fireButton.pixelInset.height / scale;
        fireButton.pixelInset = inset;

        inset = ruddlePedalLeft.guiTexture.pixelInset;
        inset.width = ruddlePedalLeft.guiTexture.pixelInset.width / pedalDivisor;
        ruddlePedalLeft.guiTexture.pixelInset = inset;
        inset = ruddlePedalLeft.guiTexture.pixelInset;
        inset.height = ruddlePedalLeft.guiTexture.pixelInset.height / pedalDivisor;
        ruddlePedalLeft.guiTexture.pixelInset = inset;
        inset = ruddlePedalRight.guiTexture.pixelInset;
        inset.width = ruddlePedalRight.guiTexture.pixelInset.width / pedalDivisor;
        ruddlePedalRight.guiTexture.pixelInset = inset;
        inset = ruddlePedalRight.guiTexture.pixelInset;
        inset.height = ruddlePedalRight.guiTexture.pixelInset.height / pedalDivisor;
        ruddlePedalRight.guiTexture.pixelInset = inset;

        inset = ruddlePedalLeft.guiTexture.pixelInset;
        // Both pedals take y from the gear button's y less a sixth of the left pedal's height, so
        // their bottoms line up.
        inset.y = gearButton.guiTexture.pixelInset.y - ruddlePedalLeft.guiTexture.pixelInset.height / 6;
        ruddlePedalLeft.guiTexture.pixelInset = inset;
        inset = ruddlePedalRight.guiTexture.pixelInset;
        inset.y = gearButton.guiTexture.pixelInset.y - ruddlePedalLeft.guiTexture.pixelInset.height / 6;
        ruddlePedalRight.guiTexture.pixelInset = inset;
        inset = ruddlePedalLeft.guiTexture.pixelInset;
        // Screen.width / 14 is integer division: for 480 it is 34, so the right pedal sits at x 34
        // and the left pedal ends 34 pixels left of centre.
        inset.x = 0 - ruddlePedalLeft.guiTexture.pixelInset.width - Screen.width / 14;
        ruddlePedalLeft.guiTexture.pixelInset = inset;
        inset = ruddlePedalRight.guiTexture.pixelInset;
        inset.x = 0 + Screen.width / 14;
        ruddlePedalRight.guiTexture.pixelInset = inset;

        inset = throttleLeverControl.guiTexture.pixelInset;
        // Uses the throttle's width after its resize, so at scale 1.5 the offset is divided by the
        // scale twice.
        inset.x = -(throttleControl.guiTexture.pixelInset.width / 4) / scale;
        throttleLeverControl.guiTexture.pixelInset = inset;
        // At full scale the lever is made taller, dividing its height by 0.85 (about 18% more).
        if (scale == 1) {
            float leverHeightFactor = 0.85f;
            inset = throttleLeverControl.guiTexture.pixelInset;
            inset.height = throttleLeverControl.guiTexture.pixelInset.height / leverHeightFactor;
            throttleLeverControl.guiTexture.pixelInset = inset;
        }

        // Placed in the top-right corner with a 12 and 8 pixel margin, using the width and height
        // it was resized to above.
        inset = radarButton.pixelInset;
        inset.x = Screen.width / 2f - radarButton.pixelInset.width - 12;
        radarButton.pixelInset = inset;
        inset = radarButton.pixelInset;
        inset.y = Screen.height / 2f - radarButton.pixelInset.height - 8;
        radarButton.pixelInset = inset;

        // The flare, weapon and fire buttons form a column under the radar: flare at the bottom
        // level with the gear button, then each button above the one below by its height plus 12.
        inset = flareButton.pixelInset;
        inset.x = radarButton.pixelInset.x + 14;
        flareButton.pixelInset = inset;
        inset = flareButton.pixelInset;
        inset.y = -(Screen.height / 2f) + 26;
        flareButton.pixelInset = inset;

        inset = weaponButton.pixelInset;
        inset.x = flareButton.pixelInset.x;
        weaponButton.pixelInset = inset;
        inset = weaponButton.pixelInset;
        inset.y = flareButton.pixelInset.y + (weaponButton.pixelInset.height + 12);
        weaponButton.pixelInset = inset;

        inset = fireButton.pixelInset;
        inset.x = flareButton.pixelInset.x;
        fireButton.pixelInset = inset;
        inset = fireButton.pixelInset;
        inset.y = weaponButton.pixelInset.y + (weaponButton.pixelInset.height + 12);
        fireButton.pixelInset = inset;

        offset = fireTextButton.pixelOffset;
        // The fire label follows the fire button, so it must be set after the button's final
        // position.
        offset.x = fireButton.pixelInset.x + fireButton.pixelInset.width / 3 + 16;
        fireTextButton.pixelOffset = offset;
        offset = fireTextButton.pixelOffset;
        offset.y = fireButton.pixelInset.y + fireButton.pixelInset.height - 26;
        fireTextButton.pixelOffset = offset;

        // Each scope texture is moved to x = -width / 3.75 (-128 for width 480) and raised by half
        // the height of the first GUITexture found. That height is unchanged by the loop, since
        // only x and y are written.
        if (guiGlideScopeIndicator) {
            Component[] scopeTextures = guiGlideScopeIndicator.GetComponentsInChildren(typeof(GUITexture));
            for (int index = 0; index < scopeTextures.Length; index++) {
                GUITexture scopeTexture = (GUITexture)scopeTextures[index];
                inset = scopeTexture.pixelInset;
                inset.x = -Screen.width / 3.75f;
                scopeTexture.pixelInset = inset;
                inset = scopeTexture.pixelInset;
                inset.y = scopeTexture.pixelInset.y + ((GUITexture)guiGlideScopeIndicator.GetComponentInChildren(typeof(GUITexture))).pixelInset.height / 2;
                scopeTexture.pixelInset = inset;
            }
        }

        // Small screens get extra nudges that apply on top of the positions set above.
        if (Screen.width <= 480) {
            inset = throttleLeverControl.guiTexture.pixelInset;
            inset.x = throttleLeverControl.guiTexture.pixelInset.x + 6;
            throttleLeverControl.guiTexture.pixelInset = inset;
            offset = fireTextButton.pixelOffset;
            offset.x = fireTextButton.pixelOffset.x - 5;
            fireTextButton.pixelOffset = offset;
        }

        offset = wiresMissed.pixelOffset;
        offset.x = Screen.width / 10f;
        wiresMissed.pixelOffset = offset;
        offset = TiltControl.pixelOffset;
        offset.x = Screen.width / 10f;
        TiltControl.pixelOffset = offset;
        offset = JoystickControl.pixelOffset;
        offset.x = Screen.width / 10f;
        JoystickControl.pixelOffset = offset;

        // The joystick shrinks by 1.7 on small screens, where it is also raised 40 pixels;
        // otherwise it keeps its size.
        float joystickDivisor = scale != 1 ? scale + 0.2f : 1;
        inset = moveJoystick.guiTexture.pixelInset;
        inset.width = moveJoystick.guiTexture.pixelInset.width / joystickDivisor;
        moveJoystick.guiTexture.pixelInset = inset;
        inset = moveJoystick.guiTexture.pixelInset;
        inset.height = moveJoystick.guiTexture.pixelInset.height / joystickDivisor;
        moveJoystick.guiTexture.pixelInset = inset;
        if (scale != 1) {
            inset = moveJoystick.guiTexture.pixelInset;
            inset.y = moveJoystick.guiTexture.pixelInset.y + 40;
            moveJoystick.guiTexture.pixelInset = inset;
        }
    }

    /// <summary>
    /// Runs after Awake on enable. Screens at most 480 wide, or any quality level other than
    /// Simple, lose the extra carrier objects. Otherwise the scenery prefab is loaded under its
    /// load point and the extras are activated. A later drop from Simple by DelayedGraphicsAdjust
    /// does not remove scenery that was already loaded.
    /// </summary>
    public void OnEnable() {
        if (Screen.width <= 480 || QualitySettings.currentLevel != QualityLevel.Simple) {
            if (cvnExtraObjects)
                Destroy(cvnExtraObjects);
        } else {
            GameObject sceneryObject = (GameObject)Instantiate(SceneryPrefab, SceneryLoadPoint.transform.position, SceneryLoadPoint.transform.rotation);
            sceneryObject.transform.parent = SceneryLoadPoint.transform;
            if (cvnExtraObjects)
                cvnExtraObjects.SetActiveRecursively(true);
        }
        // Frees assets that nothing references any more, such as those freed by the branch above.
        Resources.UnloadUnusedAssets();
    }

    public void Awake() {
        // mission4.5 always shows the drone objective. Other missions show their objective help
        // only once, since the shown flag is saved before the help appears, and only when both
        // help objects are assigned.
        if (currentMission == "mission4.5") {
            ObjectiveDrone.SetActiveRecursively(true);
            ((DroneObjective)ObjectiveDrone.GetComponent(typeof(DroneObjective))).enabled = true;
        } else if (PlayerPrefs.GetInt("shownObjective") == 0 && ObjectiveHelp && ObjectiveHelpDDG) {
            PlayerPrefs.SetInt("shownObjective", 1);
            if (currentMission == "mission4.3" || currentMission == "mission4.4") {
                ObjectiveHelpDDG.SetActiveRecursively(true);
                ((DDGObjective)ObjectiveHelpDDG.GetComponent(typeof(DDGObjective))).enabled = true;
            } else {
                ObjectiveHelp.SetActiveRecursively(true);
                ((CarrierObjective)ObjectiveHelp.GetComponent(typeof(CarrierObjective))).enabled = true;
            }
        }
        MenuGUI.view = MenuGUI.missionview;
        Awake2();
        CreateGUI();
        // The night branch replaces the sea shader object with a night sea. The night sea is
        // created at the world origin and then parented to the sea object, so it moves with the
        // sea when Update recentres it.
        if (!day) {
            print("NIGHT");
            RenderSettings.skybox = nightSkybox;
            Destroy(seaShader);
            GameObject nightSea = (GameObject)Instantiate(nightSeaPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
            nightSea.transform.parent = seaObject.transform;
            nightLights.SetActiveRecursively(true);
            dayLights.SetActiveRecursively(false);
            cvnNightLights.SetActiveRecursively(true);
            // The wake is hidden at night and shown by day.
            wake.SetActiveRecursively(false);
        } else {
            RenderSettings.skybox = daySkybox;
            nightLights.SetActiveRecursively(false);
            dayLights.SetActiveRecursively(true);
            cvnNightLights.SetActiveRecursively(false);
            wake.SetActiveRecursively(true);
        }
        // Sampling has run since the first frame, so the check after 5 seconds averages roughly
        // those first 5 seconds of frames.
        StartCoroutine(DelayedGraphicsAdjust(5f));
    }
}
