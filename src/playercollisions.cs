/*
 * Detects the player jet's crashes and wheel contact, and runs the wreck-and-restart sequence.
 * Unity collision and trigger callbacks sort each contact by the other collider's tag or name and
 * by which of the jet's own colliders touched. A crash sets the static crashing flag, plays a clip
 * and calls PlaneDestoryed. Update and OnCollisionStay keep JetController.onGround and
 * wheelFriction in step with wheel contact. Start must run first, since Update reads jetconfig and
 * the wheel colliders that Start looks up.
 */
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

    /// <summary>
    /// Static, so the flag is shared by every instance and lives outside any one object; it is set
    /// on each crash path and cleared by DelayedDestory.
    /// </summary>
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

    /// <summary>
    /// Gates the tire screech and smoke; set on a wheel hit and cleared 10 seconds later by
    /// ResetTrieHitIn.
    /// </summary>
    private bool tireHitPlayed = false;

    private GameObject guiLoading;

    private bool showWingTrails = false;

    /// <summary>
    /// OnTriggerStay fires on every physics step while overlapping, so this flag limits the land
    /// trigger to one crash; the level reload re-creates the object and resets it.
    /// </summary>
    private bool groundCrash = false;

    public bool tireSmokeShown = false;

    private SphereCollider fWHeelCollider;

    private SphereCollider lWheelCollider;

    private SphereCollider rWheelCollider;

    public virtual void Start()
    {
        // The rear smoke emitters are fetched only when the matching wheel object exists; both
        // lookups take the emitter from the object named "tireSmoke".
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
        if (GameObject.Find("FrontWheel"))
            fWHeelCollider = (SphereCollider)GameObject.Find("FrontWheel").GetComponentInChildren(typeof(SphereCollider));
        if (GameObject.Find("LeftRearWheel"))
            lWheelCollider = (SphereCollider)GameObject.Find("LeftRearWheel").GetComponentInChildren(typeof(SphereCollider));
        if (GameObject.Find("RIghtRearWheel"))
            rWheelCollider = (SphereCollider)GameObject.Find("RIghtRearWheel").GetComponentInChildren(typeof(SphereCollider));
        guiLoading = GameObject.Find("GUILoading");
        jetconfig = (JetConfig)gameObject.GetComponent(typeof(JetConfig));
        // PlayerPrefs.GetInt returns 0 for a missing key, so wing trails start off until the
        // preference is stored as nonzero; the tire smoke in OnCollisionEnter also checks this
        // flag.
        if (PlayerPrefs.GetInt("displaywingtrails") == 0)
            showWingTrails = false;
        else
            showWingTrails = true;
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (!crashing && other.gameObject.tag == "land" && !groundCrash)
        {
            crashing = true;
            groundCrash = true;
            audio.clip = waterCrash;
            audio.Play();
            PlaneDestoryed();
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        print(tag + "   " + name + " Hit " + other.gameObject.name + "   " + other.gameObject.tag + "   " + gameObject.name);
    }

    public virtual void OnTriggerExit(Collider other)
    {
        print(tag + "   " + name + " Hit " + other.gameObject.name + "   " + other.gameObject.tag + "   " + gameObject.name);
    }

    public virtual IEnumerator ResetTrieHitIn(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        tireHitPlayed = false;
    }

    public virtual void resetRidgedBody()
    {
    }

    /// <summary>
    /// Runs only for non-helicopter jets already marked on ground, and can only clear that state;
    /// OnCollisionStay is what sets it back to true.
    /// </summary>
    public virtual void Update()
    {
        if (!jetconfig.helicopter && JetController.onGround)
        {
            bool allow = false;
            // The probe radius is twice the wheel collider's radius, so a 0.5 radius wheel checks
            // a sphere of radius 1; any hit other than the wheel itself or ColliderBody counts as
            // contact.
            Collider[] hitColliders = Physics.OverlapSphere(fWHeelCollider.transform.position, fWHeelCollider.radius * 2);
            foreach (Collider hitCollider in hitColliders)
            {
                if (hitCollider.name != "FrontWheel" && hitCollider.name != "ColliderBody")
                {
                    allow = true;
                    break;
                }
            }
            // The rear wheels are probed only while no contact has been found, so one touching
            // wheel is enough to keep onGround true.
            if (!allow)
            {
                hitColliders = Physics.OverlapSphere(lWheelCollider.transform.position, lWheelCollider.radius * 2);
                foreach (Collider hitCollider in hitColliders)
                {
                    if (hitCollider.name != "LeftRearWheel" && hitCollider.name != "ColliderBody")
                    {
                        allow = true;
                        break;
                    }
                }
            }
            if (!allow)
            {
                hitColliders = Physics.OverlapSphere(rWheelCollider.transform.position, rWheelCollider.radius * 2);
                foreach (Collider hitCollider in hitColliders)
                {
                    if (hitCollider.name != "RIghtRearWheel" && hitCollider.name != "ColliderBody")
                    {
                        allow = true;
                        break;
                    }
                }
            }
            JetController.onGround = allow;
            // With no wheel near anything, friction drops to 0 until a wheel contact in
            // OnCollisionStay restores it.
            if (!allow)
            {
                JetController.wheelFriction = 0;
            }
        }
    }

    public virtual void OnCollisionStay(Collision collisionInfo)
    {
        if (!jetconfig.helicopter)
        {
            foreach (ContactPoint contact in collisionInfo.contacts)
            {
                // Either side of the contact can name the wheel, so a hit counts whether the wheel
                // is this collider or the other one.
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
        // Collisions during playback are ignored, so a replay cannot cause a crash.
        if (JetController.playback)
            return;
        if (!crashing)
        {
            // Friction is zeroed at the start of every new collision; OnCollisionStay restores
            // 0.95 if a wheel stays in contact.
            JetController.wheelFriction = 0;
            foreach (ContactPoint contact in collision.contacts)
            {
                print(contact.thisCollider.name + " - " + contact.otherCollider.name);
                // Each crash branch sets crashing and leaves the loop, so PlaneDestoryed runs at most
                // once per collision.
                if (contact.otherCollider.tag == "sea")
                {
                    crashing = true;
                    audio.clip = waterCrash;
                    audio.Play();
                    foreach (GameObject alarm in GameObject.FindGameObjectsWithTag("flightalarm"))
                    {
                        alarm.SendMessage("TriggerFlightAlarm");
                    }
                    PlaneDestoryed();
                    break;
                }
                // The exact name F18_05 crashes here, while other names containing "F18_" fall
                // through to the deck-landing branch below.
                if (contact.otherCollider.name == "F14_03" || contact.otherCollider.name == "F18_05")
                {
                    crashing = true;
                    audio.clip = waterCrash;
                    audio.Play();
                    PlaneDestoryed();
                    break;
                }
                // A ColliderBody hit on a ddg-tagged object while HeliPadWin.onPad is true does
                // nothing, and it skips the else-if chain below for that contact.
                if (contact.otherCollider.tag == "ddg" && contact.thisCollider.name == "ColliderBody")
                {
                    if (typeof(HeliPadWin) != null && !HeliPadWin.onPad)
                    {
                        crashing = true;
                        audio.clip = waterCrash;
                        audio.Play();
                        PlaneDestoryed();
                        break;
                    }
                }
                else if (contact.otherCollider.tag == "ship")
                {
                    crashing = true;
                    audio.clip = waterCrash;
                    audio.Play();
                    PlaneDestoryed();
                    break;
                }
                else if (contact.otherCollider.tag == "land" && contact.thisCollider.name != "FrontWheel" && contact.thisCollider.name != "LeftRearWheel" && contact.thisCollider.name != "RIghtRearWheel")
                {
                    crashing = true;
                    audio.clip = waterCrash;
                    audio.Play();
                    PlaneDestoryed();
                    break;
                }
                else if (contact.otherCollider.tag == "enemy" || contact.otherCollider.tag == "aircraft")
                {
                    // DontRequireReceiver lets objects without a MidAirCollision handler take the
                    // message without an error.
                    contact.otherCollider.gameObject.SendMessage("MidAirCollision", SendMessageOptions.DontRequireReceiver);
                    crashing = true;
                    audio.clip = waterCrash;
                    audio.Play();
                    PlaneDestoryed();
                    break;
                }
                else if (contact.otherCollider.name == "ship" || contact.otherCollider.name.Contains("F18_") || contact.otherCollider.name.Contains("radar"))
                {
                    if (!JetController.OnCatapult)
                    {
                        resetRidgedBody();
                        // While tireHitPlayed is set, this whole block is skipped, the body and
                        // wing crash check included.
                        if (!tireHitPlayed)
                        {
                            if (contact.thisCollider.name == "FrontWheel" || contact.thisCollider.name == "LeftRearWheel" || contact.thisCollider.name == "RIghtRearWheel")
                            {
                                print("wheel hit");
                                audio.clip = tireScreech;
                                audio.Play();
                                // Smoke is emitted only when the wing-trail preference is on and
                                // both rear emitters were found in Start.
                                if (showWingTrails && rearRightTireSmoke && rearLeftTireSmoke)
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
                                    audio.clip = cvnCrash;
                                    audio.Play();
                                    PlaneDestoryed();
                                    // Return rather than break ends the whole handler once the jet
                                    // is destroyed on the deck.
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
    /// Silences the object named Body, marks the jet dead and spawns the explosion at Body's
    /// position and rotation.
    /// </summary>
    public virtual void PlaneDestoryed()
    {
        GameObject body = GameObject.Find("Body");
        foreach (AudioSource source in body.GetComponents(typeof(AudioSource)))
        {
            source.Stop();
        }
        JetController.jetAlive = false;
        UnityEngine.Object.Instantiate(jetExplosion, body.transform.position, body.transform.rotation);
        // The jet is hidden after 0.01 seconds, and the level reloads after 4 seconds, with the
        // loading GUI shown at 3.
        StartCoroutine_Auto(DelayedDestory(0.01F));
        StartCoroutine(DelayedReload(4F));
    }

    /// <summary>
    /// Disables every child renderer so the jet vanishes while its object stays in the scene;
    /// PauseBtn is re-activated after the GUI is turned off so it stays usable.
    /// </summary>
    public virtual void ToggleVisibility()
    {
        StartCoroutine_Auto(DelayedLoadingGUI(1.5F));
        if (jetLights)
            jetLights.SetActiveRecursively(false);
        if (lrl)
            lrl.SetActiveRecursively(false);
        if (rrl)
            rrl.SetActiveRecursively(false);
        if (engines)
            engines.SetActiveRecursively(false);
        if (gui)
        {
            gui.SetActiveRecursively(false);
            if (PauseBtn)
                PauseBtn.active = true;
        }
        foreach (Transform child in gameObject.GetComponentsInChildren(typeof(Transform)))
        {
            foreach (AudioSource source in child.gameObject.GetComponents(typeof(AudioSource)))
            {
                // Only audio sources whose clip is named "idle" are stopped; other sounds keep
                // playing.
                if (source.clip.name == "idle")
                {
                    source.Stop();
                }
            }
        }
        foreach (Renderer childRenderer in gameObject.GetComponentsInChildren(typeof(Renderer)))
        {
            childRenderer.enabled = false;
        }
    }

    public virtual IEnumerator DelayedLoadingGUI(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    /// <summary>
    /// Plays the water crash clip and hides the jet after waitTime, but unlike PlaneDestoryed
    /// spawns no explosion and schedules no reload.
    /// </summary>
    public virtual void DelayedDestoryWithSound(float waitTime)
    {
        audio.clip = waterCrash;
        audio.Play();
        StartCoroutine_Auto(DelayedDestory(waitTime));
    }

    public virtual IEnumerator DelayedDestory(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        ToggleVisibility();
        // crashing goes back to false once the jet is hidden, about 0.01 seconds after
        // PlaneDestoryed.
        crashing = false;
    }

    public virtual IEnumerator DelayedLoadShow(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (guiLoading)
        {
            // Shows the GUILoading text and, if it has one, its first child GUITexture.
            guiLoading.guiText.enabled = true;
            if (guiLoading.GetComponentInChildren(typeof(GUITexture)))
                ((GUITexture)guiLoading.GetComponentInChildren(typeof(GUITexture))).enabled = true;
        }
    }

    public virtual IEnumerator DelayedReload(float waitTime)
    {
        // The loading display is scheduled one second before the reload, so 4 shows it at 3
        // seconds and reloads at 4. Reloading the scene resets instance fields, but static fields
        // such as crashing keep their values.
        StartCoroutine_Auto(DelayedLoadShow(waitTime - 1));
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel(Application.loadedLevel);
    }
}
