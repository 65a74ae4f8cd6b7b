/*
 * Builds the flight scene's object tree in one pass. Build first sets the level and mission in
 * static state, then BuildObjects creates the prefabs, the carrier, the destroyer, the sea and the
 * GUI, and finally the MainScript holder, whose fields are pointed at all of them. Build order
 * matters because later objects take references to earlier ones: flarePrefab and explosionPrefab
 * must exist before Aircraft runs, and fire, guiButtons, throttle and pauseBtn must exist before
 * Objective. Groups that the scripts switch on later, such as the win screen, the options and the
 * objective intros, are deactivated as the last step of building them.
 */
using UnityEngine;

/// <summary>
/// Does the engine's part of loading the flight scene: builds, from the project's own scripts,
/// the objects that MainScript, JetController and the HUD and touch scripts look up, with blank
/// placeholders for the art. It holds no game logic: the scripts do all the work once the scene
/// is started.
/// </summary>
public class FlightScene
{
    /// <summary>
    /// The order matches the prefab fields set in BuildObjects. Name i becomes aircraft[i], and
    /// indices 6 and 7 (Seahawk, Seaknight) are built as helicopters because Aircraft is passed i
    /// &gt;= 6.
    /// </summary>
    public static readonly string[] AircraftNames = { "Hornet", "Tomcat", "JSF", "Hawkeye", "Flanker", "Goshawk", "Seahawk", "Seaknight" };

    /// <summary>
    /// The MainScript on the LoadScene object. It is created near the end of BuildObjects, once
    /// every object its fields point to exists.
    /// </summary>
    public MainScript main;
    public GameObject cvn, sea, seaShader, startPoint, ddg, missionManager, help;
    public GameObject gui, guiButtons, fire, throttle, throttleLever, joystick, weaponBtn, fireBtn, flareBtn, gearBtn, pauseBtn;
    public GameObject options, overlay, controls, calibrate, glideScope, objectiveHelp, objectiveHelpDDG, objectiveDrone;
    public GameObject caution, winGUI, guiLoading;
    public GameObject gunPrefab, aim9Prefab, flarePrefab, explosionPrefab, enemyPrefab;
    /// <summary>
    /// winMsg and wireMsg start empty; Program prints whatever the scripts have written into them
    /// after the wire catch.
    /// </summary>
    public GUIText weaponTitle, winMsg, wireMsg, incomingMissile, deployCountermeasures;
    public Camera replayCamera;

    /// <summary>
    /// With a null parent the object's parent is left unset, which is how the top-level groups such
    /// as CVN, GUI and Sea are made.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// Tag and local position are set after parenting, so the position is relative to the parent.
    /// For example, the hook at (0, -1, -7) sits 7 units down the jet's negative z axis.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent, string tag, Vector3 localPosition)
    {
        GameObject g = Obj(name, parent);
        g.tag = tag;
        g.transform.localPosition = localPosition;
        return g;
    }

    public static T Add<T>(GameObject g) where T : Component
    {
        // Wraps AddComponent(Type) and casts to T, so a call site can set fields in the same
        // expression.
        return (T)g.AddComponent(typeof(T));
    }

    // A button: a GUITexture centred on the screen, placed by its pixel inset.
    public static GameObject Button(string name, GameObject parent, float x, float y, float size)
    {
        GameObject g = Obj(name, parent);
        // Position (0.5, 0.5) anchors the texture at the screen centre, because GUITexture reads
        // position as a fraction of the screen. pixelInset x and y are therefore pixel offsets
        // from the centre.
        g.transform.position = new Vector3(0.5f, 0.5f, 0);
        Add<GUITexture>(g).pixelInset = new Rect(x, y, size, size);
        return g;
    }

    public static GUIText Label(string name, GameObject parent, string text, float x, float y)
    {
        GameObject g = Obj(name, parent);
        GUIText t = Add<GUIText>(g);
        t.text = text;
        // Font size 20 also sets the hit box: GUIText.GetScreenRect takes each character as half
        // the font size wide, so "FIRE" is a 40 by 20 pixel rectangle hanging below its anchor.
        t.fontSize = 20;
        t.pixelOffset = new Vector2(x, y);
        return t;
    }

    public static AudioClip Clip(string name, float length)
    {
        // A clip carries only a name and a length. The length matters wherever scripts wait on it,
        // such as AudioSource.isPlaying or TakeoffRadioAudio's WaitForSeconds.
        return new AudioClip { name = name, length = length };
    }

    public static AudioSource Sound(GameObject g, string clip)
    {
        AudioSource a = Add<AudioSource>(g);
        // Every clip made here is 2 seconds long. A non-looping source reports isPlaying for 2
        // seconds of game time after Play, and TakeoffRadioAudio.StartPlaying waits 2 seconds.
        a.clip = Clip(clip, 2);
        return a;
    }

    static Animation Animated(GameObject g, string clip)
    {
        Animation a = Add<Animation>(g);
        // The clip is registered under its own name with length 1, so Play and IsPlaying with that
        // name find it. Any other name returns false.
        a.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
        return a;
    }

    static SphereCollider Sphere(GameObject g, float radius, bool trigger)
    {
        SphereCollider c = Add<SphereCollider>(g);
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// trigger true gives a trigger volume, as used for the arrestor wires, the LSO and the
    /// helipad. false gives a solid box, as for the deck, the sea and the enemy.
    /// </summary>
    public static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
    {
        BoxCollider c = Add<BoxCollider>(g);
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    public static GameObject Prefab(string name)
    {
        // A fresh object for each call; the scene keeps whatever EngineHost.MakePrefab returns.
        return EngineHost.MakePrefab(new GameObject(name));
    }

    // An aircraft with the parts JetController, playercollisions and the HUD find by name.
    GameObject Aircraft(string name, bool helicopter)
    {
        // The root is tagged mainJet, the tag that WeaponBtn and OrbitCamera look up with
        // FindWithTag.
        GameObject jet = Obj(name, null, "mainJet", Vector3.zero);
        Rigidbody rb = Add<Rigidbody>(jet);
        rb.mass = 20000;
        Add<ConstantForce>(jet);
        Sound(jet, "idle");
        // The helicopter flag comes from BuildObjects' loop and is true only for the last two
        // names.
        Add<JetConfig>(jet).helicopter = helicopter;
        JetController jc = Add<JetController>(jet);
        jc.FlarePrefab = flarePrefab;
        jc.ActLanding = Clip("act landing", 3);
        jc.wireCatch = Clip("wire catch", 1);
        jc.tireScreech = Clip("tire screech", 1);
        playercollisions pc = Add<playercollisions>(jet);
        pc.jetExplosion = explosionPrefab;
        pc.waterCrash = Clip("water crash", 2);
        pc.cvnCrash = Clip("cvn crash", 2);
        // Shares JetController's tire screech clip object rather than making a second one.
        pc.tireScreech = jc.tireScreech;

        // Body carries the player tag, separate from the root's mainJet tag, plus its own idle
        // source.
        GameObject body = Obj("Body", jet, "player", Vector3.zero);
        Sound(body, "idle");
        Box(Obj("ColliderBody", jet), new Vector3(10, 3, 16), false);
        // A small trigger sphere of radius 0.3 under the tail. Program takes this collider and
        // sends it to Arrestor3's OnTriggerEnter to stage the catch.
        GameObject hook = Obj("Hook", jet, "Hook", new Vector3(0, -1, -7));
        Animated(hook, "HookUp");
        Sphere(hook, 0.3f, true);
        Animated(Obj("landingGear", jet), "GearUp");
        Sphere(Obj("FrontWheel", jet, "Untagged", new Vector3(0, -2, 5)), 0.4f, false);
        foreach (string wheel in new[] { "LeftRearWheel", "RIghtRearWheel" })
        {
            // The left rear wheel sits at x -2 and the right at x +2, both 2 below and 2 behind
            // the origin. Each gets a child emitter named after it, for example
            // LeftRearWheelSmoke.
            GameObject w = Obj(wheel, jet, "Untagged", new Vector3(wheel == "LeftRearWheel" ? -2 : 2, -2, -2));
            Sphere(w, 0.4f, false);
            Add<ParticleEmitter>(Obj(wheel + "Smoke", w));
        }
        Add<ParticleEmitter>(Obj("tireSmoke", jet));
        foreach (string part in new[] { "FlapLeft", "FlapsRight", "HStabilizerLeft", "HStabilizerRIght", "Engines", "JetLights" })
            Obj(part, jet);
        GameObject mounts = Obj("WeaponMounts", jet);
        // Seven mounts, m0 to m6, because the loop includes 6. They are spaced one unit apart from
        // x -3 to x 3 at y -1.
        for (int i = 0; i <= 6; i++) Obj("m" + i, mounts, "Untagged", new Vector3(i - 3, -1, 0));
        foreach (float side in new[] { -1f, 1f })
        {
            GameObject source = Obj("FlareSource", jet, "FlareSource", new Vector3(side, -1, -6));
            // One source per side: side -1 gives a source at (-1, -1, -6) with force (-5, -10, 0),
            // and side 1 mirrors it, so flares leave outward and downward.
            Add<FlareSourceForce>(source).flareForce = new Vector3(side * 5, -10, 0);
        }

        GameObject rig = Obj("Camera", jet, "Untagged", new Vector3(0, 4, -20));
        // Tagged MainCamera, so Camera.main returns this camera while its Camera is enabled. The
        // rig keeps it 20 behind and 4 above the jet.
        GameObject cam = Obj("Main Camera", rig, "MainCamera", Vector3.zero);
        jc.MainCamera = Add<Camera>(cam);
        // Starts disabled. Enabling it later measures its distance from the mainJet object at that
        // moment and circles at that distance.
        Add<OrbitCamera>(cam).enabled = false;
        Sound(cam, "waiting");

        // A child of the camera at z 1, so the HUD stays one unit in front of the view wherever
        // the camera goes.
        GameObject hud = Obj("HUD", cam, "Untagged", new Vector3(0, 0, 1));
        HUDScript hs = Add<HUDScript>(hud);
        hs.Jet = jet;
        hs.BearingParent = hud;
        hs.BearingMarker = Obj("BearingMarker", hud);
        hs.MinMarkerPreFab = Prefab("MinMarker");
        hs.MajMarkerPreFab = Prefab("MajMarker");
        hs.MajMarkerTextPreFab = Prefab("MajMarkerText");
        // The text prefabs get a TextMesh because Program reads TextMesh.text from objects named
        // HUDSpeedText, HUDAltText and MajMarkerText.
        Add<TextMesh>(hs.MajMarkerTextPreFab);
        hs.HUDAltTextPreFab = Prefab("HUDAltText");
        Add<TextMesh>(hs.HUDAltTextPreFab);
        hs.HUDSpeedTextPreFab = Prefab("HUDSpeedText");
        Add<TextMesh>(hs.HUDSpeedTextPreFab);
        hs.HUDEnemeyMarkerPrefab = Prefab("HUDEnemyMarker");
        // The enemy marker's texture starts disabled.
        Add<GUITexture>(hs.HUDEnemeyMarkerPrefab).enabled = false;
        HUDEnemyMarker marker = Add<HUDEnemyMarker>(hs.HUDEnemeyMarkerPrefab);
        marker.etext = Label("EnemyLabel", hs.HUDEnemeyMarkerPrefab, "ENEMY", 0, 0);
        marker.lockedGraph = new Texture { name = "locked" };
        marker.unlockedGraph = new Texture { name = "unlocked" };
        Add<Renderer>(Obj("HUDGun", hud));
        GameObject missileMarker = Obj("HUDMissle", hud);
        Add<Renderer>(missileMarker);
        HUDWeaponMarkerDetector detector = Add<HUDWeaponMarkerDetector>(missileMarker);
        // The missile marker's detector gets the jet root and a 2-second tone source on the marker
        // itself.
        detector.jet = jet;
        detector.audioTone = Sound(missileMarker, "tone");
        GameObject locked = Obj("HUDLockedText", hud);
        Add<Renderer>(locked);
        Add<HUDLockedText>(locked);
        // The whole assembled tree goes to EngineHost.MakePrefab. MainScript receives the returned
        // object as the aircraft prefab for that index.
        return EngineHost.MakePrefab(jet);
    }

    GameObject Weapon(string name, string type, string title, string hudType)
    {
        GameObject g = Prefab(name);
        // count is left at its default 0, so Fire on this prefab returns at once unless count is
        // raised.
        weapon w = Add<weapon>(g);
        w.type = type;
        w.title = title;
        w.hudType = hudType;
        return g;
    }

    // The flight scene of the given level for a mission, ready for EngineHost.StartScene.
    public static FlightScene Build(int level, string mission)
    {
        // Both values are static and set before any object is built, so they outlive this
        // FlightScene and are read through the classes. Program, for example, prints
        // MainScript.currentMission after start.
        Application.loadedLevel = level;
        MainScript.currentMission = mission;
        FlightScene s = new FlightScene();
        s.BuildObjects();
        return s;
    }

    void BuildObjects()
    {
        // Prefabs are built first because Aircraft assigns flarePrefab and explosionPrefab to
        // every jet it builds.
        flarePrefab = Prefab("Flare");
        // Gravity is off; the flare's motion is left to its ConstantForce and Flare script.
        Add<Rigidbody>(flarePrefab).useGravity = false;
        Add<ConstantForce>(flarePrefab);
        Add<Flare>(flarePrefab);
        explosionPrefab = Prefab("Explosion");
        gunPrefab = Weapon("Gun", "gun", "Gun", "gun");
        aim9Prefab = Weapon("AIM-9", "missile", "AIM-9", "missle");
        aim9Prefab.tag = "missile";
        // The Aim9 component is what makes weapon.Fire release this weapon as a missile instead of
        // casting a gun ray.
        Add<Aim9>(aim9Prefab);
        enemyPrefab = Prefab("Su-27");
        enemyPrefab.tag = "enemy";
        Box(enemyPrefab, new Vector3(14, 4, 20), false);
        // Gun rays and missile arrivals reach AIEnemyJet through GunHit and MissileHit, and both
        // end in Destroy.
        Add<AIEnemyJet>(enemyPrefab);

        cvn = Obj("CVN", null, "ship", new Vector3(0, 0, 0));
        Sound(cvn, "wire");
        // The deck box is 2 high, centred at y 10, so its top is at y 11, the same height as the
        // wires.
        Box(Obj("ship", cvn, "Untagged", new Vector3(0, 10, 0)), new Vector3(70, 2, 320), false);
        for (int i = 1; i <= 4; i++)
        {
            // The wires sit at z = -120 + 12i: -108, -96, -84 and -72. Arrestor3, the wire Program
            // triggers, is at z -84.
            GameObject wire = Obj("Arrestor" + i, cvn, "ArrestorWire", new Vector3(0, 11, -120 + 12 * i));
            Box(wire, new Vector3(30, 1, 1), true);
            Add<HookCollider>(wire).CarrierObject = cvn;
        }
        // Lies at z -110, just aft of the first wire.
        Obj("CVNTargetPoint", cvn, "Untagged", new Vector3(0, 11, -110));
        GameObject lso = Obj("LSO", cvn, "Untagged", new Vector3(0, 12, 150));
        Box(lso, new Vector3(70, 20, 2), true);
        // l is kept so the missed-wires label built further down can be given to it.
        LSO l = Add<LSO>(lso);
        l.audiSrc = Sound(lso, "bolter");

        ddg = Obj("DDG", null, "ddg", new Vector3(800, 0, 600));
        // The helipad is a 15 by 15 trigger, 8 up and 50 aft of the destroyer's origin at (800, 0,
        // 600).
        GameObject pad = Obj("DDGHeliPad", ddg, "ddg", new Vector3(0, 8, -50));
        Box(pad, new Vector3(15, 1, 15), true);
        Add<HeliPadWin>(pad);

        sea = Obj("Sea", null);
        seaShader = Obj("sea", sea, "sea", Vector3.zero);
        // The sea is a 40000-unit square solid box. MainScript gets both the Sea group and this
        // child.
        Box(seaShader, new Vector3(40000, 1, 40000), false);
        // Starts 300 up and 3000 behind the carrier's origin along z.
        startPoint = Obj("PlayerStartPoint", null, "Untagged", new Vector3(0, 300, -3000));
        missionManager = Obj("MissionManager", null);
        help = Obj("Help", null);
        Add<MenuHelp>(help).enabled = false;
        // Both help labels start disabled, the same state MenuHelp.OnDisable leaves;
        // MenuHelp.StartHelp enables them.
        Label("HelpText", help, "Tilt to fly", 0, 0).enabled = false;
        GUIText helpClose = Label("HelpClose", help, "Close", 440, 600);
        helpClose.enabled = false;
        Add<HelpClose>(helpClose.gameObject).GUIHelp = help;

        gui = Obj("GUI", null);
        guiButtons = Obj("GUIBUttons", gui);
        weaponBtn = Button("WeaponBtn", guiButtons, 0, 0, 60);
        Add<WeaponBtn>(weaponBtn);
        flareBtn = Button("flareButton", guiButtons, 0, 0, 60);
        Add<DeployFlare>(flareBtn);
        Add<FireBtnFlash>(flareBtn);
        gearBtn = Button("GearBtn", guiButtons, 0, 0, 60);
        // playerParent is the start point object.
        Add<GearUpDownBtn>(gearBtn).playerParent = startPoint;
        GameObject radar = Button("RadarBtn", guiButtons, 0, 0, 80);
        GameObject launch = Button("LaunchBtn", guiButtons, 0, 0, 60);
        // The launch button is present but hidden at start.
        launch.guiTexture.enabled = false;
        GameObject pedalLeft = Button("RudderLeft", guiButtons, 0, 0, 60);
        GameObject pedalRight = Button("RudderRight", guiButtons, 0, 0, 60);
        fire = Obj("Fire", gui);
        fireBtn = Button("FireBtn", fire, 0, 0, 70);
        Add<FireBtn>(fireBtn).wb = weaponBtn;
        Add<FireBtnFlash>(fireBtn);
        GUIText fireText = Label("FireText", fire, "FIRE", 0, 0);
        throttle = Button("Throttle", gui, 0, 0, 100);
        throttleLever = Button("ThrottleLever", throttle, 0, 0, 40);
        // The lever is a child of the throttle. Throttle moves the lever's inset to follow the
        // finger.
        Add<Throttle>(throttle).lever = throttleLever;
        pauseBtn = Button("PauseBtn", gui, 0, 0, 50);
        // The only button placed off centre. With size 150, its rectangle spans 300 to 150 pixels
        // left of centre and 250 to 100 below, and Joystick maps a touch over that rectangle to
        // -1..1.
        joystick = Button("Joystick", gui, -300, -250, 150);
        Joystick stick = Add<Joystick>(joystick);
        weaponTitle = Label("WeaponTitle", gui, "", 300, 200);
        // The same label is held by WeaponBtn, which writes the group title, and later by
        // MainScript.
        weaponBtn.GetComponent<WeaponBtn>().weaponTitle = weaponTitle;
        GUIText wiresMissed = Label("WiresMissed", gui, "Missed the wires!", 0, 0);
        // Starts inactive. The LSO holds it as wireMissedTxt, and MainScript holds it as
        // wiresMissed.
        wiresMissed.gameObject.active = false;
        l.wireMissedTxt = wiresMissed;
        GUIText tilt = Label("TiltControl", gui, "Control: Tilt", 0, 0);
        GUIText touch = Label("JoystickControl", gui, "Control: Touch", 0, 0);
        incomingMissile = Label("GUIIncomingMissile", gui, "MISSILE INCOMING", 0, 100);
        incomingMissile.enabled = false;
        FlashingText flashing = Add<FlashingText>(incomingMissile.gameObject);
        flashing.target = incomingMissile;
        flashing.flashRate = 0.3f;
        // The label and its flasher both start disabled; the flasher toggles the label at a rate
        // of 0.3.
        flashing.enabled = false;
        deployCountermeasures = Label("GUIDeployCountermeasures", gui, "DEPLOY FLARES", 0, 70);
        deployCountermeasures.enabled = false;
        glideScope = Obj("GlideScope", gui);
        GlideScopeIndicator gsi = Add<GlideScopeIndicator>(glideScope);
        gsi.aboveA = Button("GSAbove", glideScope, 0, 20, 10);
        gsi.centerC = Button("GSCenter", glideScope, 0, 0, 10);
        gsi.belowB = Button("GSBelow", glideScope, 0, -20, 10);
        // The three lights sit at y +20, 0 and -20 around centre, in front of a 50-pixel
        // background.
        gsi.gsiBG = Button("GSBackground", glideScope, 0, 0, 50);

        caution = Obj("MasterCaution", null);
        Add<MCaution>(caution).audioSource = Sound(caution, "master caution");

        guiLoading = Label("GUILoading", null, "Loading...", 0, 0).gameObject;
        guiLoading.guiText.enabled = false;
        // The loading text and its background both start hidden.
        Add<GUITexture>(Obj("LoadingBackground", guiLoading)).enabled = false;

        winGUI = Obj("WinGUI", null);
        winMsg = Label("WinMsg", winGUI, "", 0, 50);
        wireMsg = Label("WireMsg", winGUI, "", 0, 0);
        GameObject award = Button("Award", winGUI, 0, 0, 100);
        // Switched off only after all its children exist, so SetActiveRecursively reaches the
        // labels and the award texture as well.
        winGUI.SetActiveRecursively(false);

        GameObject replay = Obj("ReplayCamera", null);
        replayCamera = Add<Camera>(replay);
        replay.active = false;
        GameObject ddgReplay = Obj("DDGReplayCamera", null);
        Camera ddgReplayCamera = Add<Camera>(ddgReplay);
        // Both replay cameras start inactive; MainScript receives their Camera components.
        ddgReplay.active = false;
        GameObject replayOverlay = Button("ReplayOverlay", null, 0, 0, 100);
        replayOverlay.guiTexture.enabled = false;

        options = Obj("MainOptions", null);
        overlay = Button("MainOverlay", null, 0, 0, 100);
        // MainBtn sits on the pause button and gets the options, overlay, button group and
        // throttle it controls.
        MainBtn mb = Add<MainBtn>(pauseBtn);
        mb.MainOptions = options;
        mb.MainOverlay = overlay;
        mb.OverlayTexture = overlay.guiTexture;
        mb.guiButtons = guiButtons;
        mb.guiThrottle = throttle;
        controls = Obj("ControlMenu", options);
        calibrate = Obj("CalibrateMenu", options);
        // The options tree is switched off only after its two menus are added under it.
        options.SetActiveRecursively(false);
        overlay.active = false;

        // Add<CarrierObjective> converts to Func<GameObject, DDGObjective> because
        // CarrierObjective derives from DDGObjective, so Objective configures either kind.
        objectiveHelp = Objective("ObjectiveHelp", Add<CarrierObjective>);
        objectiveHelpDDG = Objective("ObjectiveHelpDDG", Add<DDGObjective>);
        objectiveDrone = Obj("ObjectiveDrone", null);
        Sound(objectiveDrone, "intro");
        DroneObjective drone = Add<DroneObjective>(objectiveDrone);
        drone.objectiveText = Label("DroneText", objectiveDrone, "Shoot down the drone", 0, 0);
        drone.ObjectiveCameraDroneCam = Obj("DroneCam", objectiveDrone);
        drone.ObjectiveCamera = Obj("ObjectiveCamera", objectiveDrone);
        drone.ObjectiveBG = Button("DroneBG", objectiveDrone, 0, 0, 100);
        // A separate root object, not the aircraft's Main Camera.
        drone.MainCamera = Obj("IntroMainCamera", null);
        drone.guiFireBtn = fire;
        drone.guiButtons = guiButtons;
        drone.guiThrottle = throttle;
        drone.pauseBtn = pauseBtn;
        drone.guiLaunchBtn = launch;
        GameObject radio = Obj("TakeoffRadio", null);
        Sound(radio, "takeoff radio");
        // The radio has its own 2-second takeoff radio source, which is the clip StartPlaying
        // plays and waits out.
        drone.playTakeoffAudio = Add<TakeoffRadioAudio>(radio);
        drone.enabled = false;
        // The component and then the whole tree are turned off, leaving the drone intro dormant.
        objectiveDrone.SetActiveRecursively(false);

        GameObject loadScene = Obj("LoadScene", null);
        main = Add<MainScript>(loadScene);
        main.daySkybox = new Material { name = "day sky" };
        main.nightSkybox = new Material { name = "night sky" };
        main.seaObject = sea;
        main.seaShader = seaShader;
        main.nightSeaPrefab = Prefab("NightSea");
        main.guiGlideScopeIndicator = glideScope;
        main.dayLights = Obj("DayLights", null);
        main.nightLights = Obj("NightLights", null);
        main.cvnNightLights = Obj("CVNNightLights", cvn);
        main.wake = Obj("Wake", cvn);
        main.playerStartPoint = startPoint;
        GameObject[] aircraft = new GameObject[8];
        // Builds the eight aircraft in AircraftNames order, each one a separate tree.
        for (int i = 0; i < 8; i++) aircraft[i] = Aircraft(AircraftNames[i], i >= 6);
        main.HornetPreFab = aircraft[0];
        main.TomcatPreFab = aircraft[1];
        main.JSFPreFab = aircraft[2];
        main.HawkeyePreFab = aircraft[3];
        main.FlankersPreFab = aircraft[4];
        main.GoshawkPreFab = aircraft[5];
        main.SeahawkPreFab = aircraft[6];
        main.SeaknightPreFab = aircraft[7];
        main.ruddlePedalLeft = pedalLeft;
        main.ruddlePedalRight = pedalRight;
        main.moveJoystick = joystick;
        main.joystickControlObject = stick;
        main.weaponButton = weaponBtn.guiTexture;
        main.flareButton = flareBtn.guiTexture;
        main.fireButton = fireBtn.guiTexture;
        // fireButton and fireBtn are the same GUITexture.
        main.fireBtn = fireBtn.guiTexture;
        main.fireTextButton = fireText;
        main.gearButton = gearBtn.guiTexture;
        main.radarButton = radar.guiTexture;
        main.launchButton = launch.guiTexture;
        main.throttleControl = throttle;
        main.throttleLeverControl = throttleLever;
        main.pauseBtn = pauseBtn.guiTexture;
        main.wiresMissed = wiresMissed;
        main.TiltControl = tilt;
        main.JoystickControl = touch;
        main.weaponTitle = weaponTitle;
        main.GunWeapon = gunPrefab;
        main.Aim9Weapon = aim9Prefab;
        main.ObjectiveHelp = objectiveHelp;
        main.ObjectiveHelpDDG = objectiveHelpDDG;
        main.ObjectiveDrone = objectiveDrone;
        main.WinGUI = winGUI;
        main.WinMsg = winMsg;
        main.WireMsg = wireMsg;
        main.AwardGraphic = award.guiTexture;
        main.replayCamera = replayCamera;
        main.ddgreplayCamera = ddgReplayCamera;
        main.replayOverlay = replayOverlay.guiTexture;
        main.WinSound = Sound(loadScene, "win");
        main.SceneryLoadPoint = Obj("SceneryLoadPoint", null);
        main.SceneryPrefab = Prefab("Scenery");
        main.cvnExtraObjects = Obj("CVNExtraObjects", cvn);

        GameObject carrierMarker = Prefab("HUDCarrierMarker");
        Add<GUITexture>(carrierMarker);
        Add<HUDCarrierMarker>(carrierMarker);
        // The carrier marker prefab is made available through Resources under the name
        // HUDCarrierMarker rather than through a MainScript field.
        Resources.Register("HUDCarrierMarker", carrierMarker);
    }

    // An objective intro, inactive until MainScript turns it on.
    GameObject Objective(string name, System.Func<GameObject, DDGObjective> add)
    {
        GameObject g = Obj(name, null);
        // add attaches the concrete component; everything after configures it through the
        // DDGObjective base.
        DDGObjective o = add(g);
        o.enabled = false;
        o.objectiveText = Label(name + "Text", g, "Land on the carrier", 0, 0);
        o.ObjectiveCamera = Obj(name + "Camera", g);
        // The intro's main camera object is a root object named after the intro, outside its tree.
        o.MainCamera = Obj(name + "MainCamera", null);
        o.guiFireBtn = fire;
        o.guiButtons = guiButtons;
        o.guiThrottle = throttle;
        o.pauseBtn = pauseBtn;
        o.skipBtn = Label(name + "Skip", g, "Skip", 0, 0);
        o.ObjectiveBG = Button(name + "BG", g, 0, 0, 100);
        o.YellowFlashPlane = Obj(name + "Flash", g);
        // Deactivated last, after all children exist, so SetActiveRecursively reaches the text,
        // camera, skip label, background and flash.
        g.SetActiveRecursively(false);
        return g;
    }
}
