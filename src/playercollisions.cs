using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class playercollisions : MonoBehaviour
{
    public GameObject jetExplosion;

    public GameObject tireSmoke;

    private ParticleEmitter rearRightTireSmoke;

    private ParticleEmitter rearLeftTireSmoke;

    private GameObject jetLights;

    private GameObject engines;

    private GameObject gui;

    private GameObject PauseBtn;

    private bool landing = false;

    [NonSerialized]
    public static bool crashing = false;

    public AudioClip cvnCrash;

    public AudioClip waterCrash;

    public AudioClip tireScreech;

    public GUIText loadingText;

    [NonSerialized]
    public static JetConfig jetconfig;

    public GameObject lrl;

    public GameObject rrl;

    private bool tireHitPlayed = false;

    private GameObject guiLoading;

    private bool showWingTrails = false;

    private bool groundCrash = false;

    public bool tireSmokeShown = false;

    private SphereCollider fWHeelCollider;

    private SphereCollider lWheelCollider;

    private SphereCollider rWheelCollider;

    public virtual void Start()
    {
        // Both rear emitters come from the object named "tireSmoke". The wheel lookups only decide
        // whether each field gets set, so a missing wheel leaves its emitter null.
        if (GameObject.Find("RIghtRearWheel"))
            rearRightTireSmoke = (ParticleEmitter)GameObject.Find("tireSmoke").GetComponent("ParticleEmitter");
        if (GameObject.Find("LeftRearWheel"))
            rearLeftTireSmoke = (ParticleEmitter)GameObject.Find("tireSmoke").GetComponent("ParticleEmitter");
        engines = GameObject.Find("Engines");
        jetLights = GameObject.Find("JetLights");
        lrl = GameObject.Find("WingRedLamp");
        rrl = GameObject.Find("WingGreenLamp");
        gui = GameObject.Find("GUI");
        PauseBtn = GameObject.Find("PauseBtn");
        // These wheel colliders are the probe centres for the ground check in Update.
        if (GameObject.Find("FrontWheel"))
            fWHeelCollider = (SphereCollider)GameObject.Find("FrontWheel").GetComponentInChildren(typeof(SphereCollider));
        if (GameObject.Find("LeftRearWheel"))
            lWheelCollider = (SphereCollider)GameObject.Find("LeftRearWheel").GetComponentInChildren(typeof(SphereCollider));
        if (GameObject.Find("RIghtRearWheel"))
            rWheelCollider = (SphereCollider)GameObject.Find("RIghtRearWheel").GetComponentInChildren(typeof(SphereCollider));
        guiLoading = GameObject.Find("GUILoading");
        // Static and shared, so the most recent Start overwrites it for every instance.
        jetconfig = (JetConfig)(((Component)this).gameObject.GetComponent(typeof(JetConfig)));
        // GetInt returns 0 for a missing key, so wing trails and tire smoke are off unless the
        // preference was saved as nonzero.
        if (PlayerPrefs.GetInt("displaywingtrails") == 0)
            showWingTrails = false;
        else
            showWingTrails = true;
    }

    /// <summary>
    /// groundCrash is never cleared on this instance. Only the first stay in a land trigger
    /// destroys the plane, even after DelayedDestory resets crashing.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        if (!crashing && ((Component)other).gameObject.tag == "land" && !groundCrash)
        {
            // Set before PlaneDestoryed so other trigger and collision handlers in the same frame
            // see the crash and skip.
            crashing = true;
            groundCrash = true;
            ((Component)this).audio.clip = waterCrash;
            ((Component)this).audio.Play();
            PlaneDestoryed();
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        print(((Component)this).tag + "   " + ((UnityEngine.Object)this).name + " Hit " + ((UnityEngine.Object)((Component)other).gameObject).name + "   " + ((Component)other).gameObject.tag + "   " + ((UnityEngine.Object)((Component)this).gameObject).name);
    }

    public virtual void OnTriggerExit(Collider other)
    {
        print(((Component)this).tag + "   " + ((UnityEngine.Object)this).name + " Hit " + ((UnityEngine.Object)((Component)other).gameObject).name + "   " + ((Component)other).gameObject.tag + "   " + ((UnityEngine.Object)((Component)this).gameObject).name);
    }

    /// <summary>
    /// Clears the flag after waitTime, so the screech and smoke play at most once per window.
    /// Called with 10, that means once every 10 s.
    /// </summary>
    public virtual IEnumerator ResetTrieHitIn(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        tireHitPlayed = false;
    }

    public virtual void resetRidgedBody()
    {
    }

    /// <summary>
    /// Only runs while marked grounded. Each wheel is probed with a sphere of twice its collider
    /// radius, for example radius 0.4 gives a 0.8 probe. If no wheel touches anything, onGround is
    /// cleared and friction drops to 0.
    /// </summary>
    public virtual void Update()
    {
        if (!jetconfig.helicopter && JetController.onGround)
        {
            bool allow = false;
            Collider[] hitColliders = Physics.OverlapSphere(((Component)fWHeelCollider).transform.position, fWHeelCollider.radius * 2);
            Collider[] tempArray34 = hitColliders;
            int tempArray35 = 0;
            for (int tempArray36 = tempArray34.Length; tempArray35 < tempArray36; tempArray35++)
            {
                Collider myColl2 = tempArray34[tempArray35];
                // The wheel's own collider and the body always sit inside the probe, so they are
                // not counted as ground.
                if (myColl2.name != "FrontWheel" && myColl2.name != "ColliderBody")
                {
                    allow = true;
                    break;
                }
            }
            // Later wheels are probed only while no contact has been found yet.
            if (!allow)
            {
                hitColliders = Physics.OverlapSphere(((Component)lWheelCollider).transform.position, lWheelCollider.radius * 2);
                Collider[] tempArray37 = hitColliders;
                int tempArray38 = 0;
                for (int tempArray39 = tempArray37.Length; tempArray38 < tempArray39; tempArray38++)
                {
                    Collider myColl2 = tempArray37[tempArray38];
                    if (myColl2.name != "LeftRearWheel" && myColl2.name != "ColliderBody")
                    {
                        allow = true;
                        break;
                    }
                }
            }
            if (!allow)
            {
                hitColliders = Physics.OverlapSphere(((Component)rWheelCollider).transform.position, rWheelCollider.radius * 2);
                Collider[] tempArray40 = hitColliders;
                int tempArray41 = 0;
                for (int tempArray42 = tempArray40.Length; tempArray41 < tempArray42; tempArray41++)
                {
                    Collider myColl2 = tempArray40[tempArray41];
                    if (myColl2.name != "RIghtRearWheel" && myColl2.name != "ColliderBody")
                    {
                        allow = true;
                        break;
                    }
                }
            }
            JetController.onGround = allow;
            if (!allow)
            {
                JetController.wheelFriction = 0;
            }
        }
    }

    /// <summary>
    /// Any contact that involves a wheel collider, on either side, marks the jet grounded with 0.95
    /// friction. Update clears this again once no wheel is touching.
    /// </summary>
    public virtual void OnCollisionStay(Collision collisionInfo)
    {
        if (!jetconfig.helicopter)
        {
            ContactPoint[] tempArray1 = collisionInfo.contacts;
            int tempArray2 = 0;
            for (int tempArray3 = tempArray1.Length; tempArray2 < tempArray3; tempArray2++)
            {
                ContactPoint contact = tempArray1[tempArray2];
                if (contact.thisCollider.name == "FrontWheel" || contact.thisCollider.name == "LeftRearWheel" || contact.thisCollider.name == "RIghtRearWheel" || contact.otherCollider.name == "FrontWheel" || contact.otherCollider.name == "LeftRearWheel" || contact.otherCollider.name == "RIghtRearWheel")
                {
                    JetController.onGround = true;
                    JetController.wheelFriction = 0.95F;
                }
            }
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Replays never trigger crashes or touch friction.
        if (JetController.playback)
            return;
        if (!crashing)
        {
            // Friction is zeroed on every new collision. OnCollisionStay restores it only for
            // wheel contacts.
            JetController.wheelFriction = 0;
            ContactPoint[] tempArray1 = collision.contacts;
            int tempArray2 = 0;
            for (int tempArray3 = tempArray1.Length; tempArray2 < tempArray3; tempArray2++)
            {
                ContactPoint contact = tempArray1[tempArray2];
                print(contact.thisCollider.name + " - " + contact.otherCollider.name);
                // Each crash branch sets crashing and leaves the loop, so PlaneDestoryed runs at most
                // once per collision.
                if (((Component)contact.otherCollider).tag == "sea")
                {
                    crashing = true;
                    ((Component)this).audio.clip = waterCrash;
                    ((Component)this).audio.Play();
                    int tempArray4 = 0;
                    // Only a sea impact fires the flight alarms.
                    GameObject[] tempArray5 = GameObject.FindGameObjectsWithTag("flightalarm");
                    for (int tempArray6 = tempArray5.Length; tempArray4 < tempArray6; tempArray4++)
                    {
                        GameObject item = tempArray5[tempArray4];
                        item.SendMessage("TriggerFlightAlarm");
                    }
                    PlaneDestoryed();
                    break;
                }
                // Hitting these named aircraft destroys the plane whichever part touches.
                if (contact.otherCollider.name == "F14_03" || contact.otherCollider.name == "F18_05")
                {
                    crashing = true;
                    ((Component)this).audio.clip = waterCrash;
                    ((Component)this).audio.Play();
                    PlaneDestoryed();
                    break;
                }
                // A ddg contact by any part other than the body, or while on the pad, takes none
                // of the later branches and is ignored.
                if (((Component)contact.otherCollider).tag == "ddg" && contact.thisCollider.name == "ColliderBody")
                {
                    if (typeof(HeliPadWin) != null && !HeliPadWin.onPad)
                    {
                        crashing = true;
                        ((Component)this).audio.clip = waterCrash;
                        ((Component)this).audio.Play();
                        PlaneDestoryed();
                        break;
                    }
                }
                else if (((Component)contact.otherCollider).tag == "ship")
                {
                    crashing = true;
                    ((Component)this).audio.clip = waterCrash;
                    ((Component)this).audio.Play();
                    PlaneDestoryed();
                    break;
                }
                else if (((Component)contact.otherCollider).tag == "land" && contact.thisCollider.name != "FrontWheel" && contact.thisCollider.name != "LeftRearWheel" && contact.thisCollider.name != "RIghtRearWheel")
                {
                    crashing = true;
                    ((Component)this).audio.clip = waterCrash;
                    ((Component)this).audio.Play();
                    PlaneDestoryed();
                    break;
                }
                else if (((Component)contact.otherCollider).tag == "enemy" || ((Component)contact.otherCollider).tag == "aircraft")
                {
                    ((Component)contact.otherCollider).gameObject.SendMessage("MidAirCollision", SendMessageOptions.DontRequireReceiver);
                    crashing = true;
                    ((Component)this).audio.clip = waterCrash;
                    ((Component)this).audio.Play();
                    PlaneDestoryed();
                    break;
                }
                else if (contact.otherCollider.name == "ship" || contact.otherCollider.name.Contains("F18_") || contact.otherCollider.name.Contains("radar"))
                {
                    if (!JetController.OnCatapult)
                    {
                        resetRidgedBody();
                        // The body and wing crash check below is also gated by this flag. For 10 s
                        // after a wheel hit, body or wing contact with these objects does not
                        // destroy the plane.
                        if (!tireHitPlayed)
                        {
                            if (contact.thisCollider.name == "FrontWheel" || contact.thisCollider.name == "LeftRearWheel" || contact.thisCollider.name == "RIghtRearWheel")
                            {
                                print("wheel hit");
                                ((Component)this).audio.clip = tireScreech;
                                ((Component)this).audio.Play();
                                // Smoke needs the wing-trail preference on and both emitters found
                                // in Start.
                                if (showWingTrails && (bool)rearRightTireSmoke && (bool)rearLeftTireSmoke)
                                {
                                    rearRightTireSmoke.Emit();
                                    rearLeftTireSmoke.Emit();
                                }
                                tireHitPlayed = true;
                                StartCoroutine(ResetTrieHitIn(10));
                            }
                            switch (contact.thisCollider.name)
                            {
                                case "ColliderBody":
                                case "ColliderLeftWing":
                                case "ColliderRightWing":
                                {
                                    crashing = true;
                                    ((Component)this).audio.clip = cvnCrash;
                                    ((Component)this).audio.Play();
                                    PlaneDestoryed();
                                    return;
                                }
                                default:
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sequence: silence Body's audio, mark the jet dead, spawn the explosion at Body, hide the
    /// plane after 0.01 s, then reload after 4 s.
    /// </summary>
    public virtual void PlaneDestoryed()
    {
        GameObject camera = GameObject.Find("Body");
        Component[] tempArray7 = camera.GetComponents(typeof(AudioSource));
        Component[] tempArray8 = tempArray7;
        int tempArray9 = 0;
        for (int tempArray10 = tempArray8.Length; tempArray9 < tempArray10; tempArray9++)
        {
            AudioSource source = (AudioSource)tempArray8[tempArray9];
            source.Stop();
        }
        JetController.jetAlive = false;
        UnityEngine.Object.Instantiate(jetExplosion, camera.transform.position, camera.transform.rotation);
        // DelayedDestory clears crashing. The static keeps its value through LoadLevel, so the
        // reloaded scene would otherwise never detect a crash.
        StartCoroutine_Auto(DelayedDestory(0.01F));
        StartCoroutine(DelayedReload(4F));
    }

    /// <summary>
    /// Hides the plane and its lights and GUI. Nothing here turns them back on; the reload restores
    /// the scene.
    /// </summary>
    public virtual void ToggleVisibility()
    {
        StartCoroutine_Auto(DelayedLoadingGUI(1.5F));
        if ((bool)jetLights)
            jetLights.SetActiveRecursively(false);
        if ((bool)lrl)
            lrl.SetActiveRecursively(false);
        if ((bool)rrl)
            rrl.SetActiveRecursively(false);
        if ((bool)engines)
            engines.SetActiveRecursively(false);
        if ((bool)gui)
        {
            gui.SetActiveRecursively(false);
            // Re-enabled after the GUI is switched off so the pause button stays usable.
            if ((bool)PauseBtn)
                PauseBtn.active = true;
        }
        Component[] tempArray11 = ((Component)this).gameObject.GetComponentsInChildren(typeof(Transform));
        Component[] tempArray12 = tempArray11;
        int tempArray13 = 0;
        for (int tempArray14 = tempArray12.Length; tempArray13 < tempArray14; tempArray13++)
        {
            Transform child = (Transform)tempArray12[tempArray13];
            Component[] tempArray15 = ((Component)child).gameObject.GetComponents(typeof(AudioSource));
            Component[] tempArray16 = tempArray15;
            int tempArray17 = 0;
            for (int tempArray18 = tempArray16.Length; tempArray17 < tempArray18; tempArray17++)
            {
                AudioSource source = (AudioSource)tempArray16[tempArray17];
                // Only sources playing the "idle" clip are stopped; the other sounds keep playing.
                if (((UnityEngine.Object)source.clip).name == "idle")
                {
                    source.Stop();
                }
            }
        }
        // Only renderers are disabled. The object stays active, so the reload coroutine running on
        // it keeps going.
        Component[] tempArray19 = ((Component)this).gameObject.GetComponentsInChildren(typeof(Renderer));
        Component[] tempArray20 = tempArray19;
        int tempArray21 = 0;
        for (int tempArray22 = tempArray20.Length; tempArray21 < tempArray22; tempArray21++)
        {
            Renderer child2 = (Renderer)tempArray20[tempArray21];
            child2.enabled = false;
        }
    }

    public virtual IEnumerator DelayedLoadingGUI(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    public virtual void DelayedDestoryWithSound(float waitTime)
    {
        ((Component)this).audio.clip = waterCrash;
        ((Component)this).audio.Play();
        StartCoroutine_Auto(DelayedDestory(waitTime));
    }

    public virtual IEnumerator DelayedDestory(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        ToggleVisibility();
        crashing = false;
    }

    public virtual IEnumerator DelayedLoadShow(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if ((bool)guiLoading)
        {
            guiLoading.guiText.enabled = true;
            if ((bool)(GUITexture)guiLoading.GetComponentInChildren(typeof(GUITexture)))
                ((GUITexture)guiLoading.GetComponentInChildren(typeof(GUITexture))).enabled = true;
        }
    }

    public virtual IEnumerator DelayedReload(float waitTime)
    {
        // The loading display appears one second before the reload: with 4 s, at 3 s.
        StartCoroutine_Auto(DelayedLoadShow(waitTime - 1));
        yield return new WaitForSeconds(waitTime);
        // Reloads the current scene from scratch.
        Application.LoadLevel(Application.loadedLevel);
    }
}
