/*
 * Flies the player's aircraft and manages its life in the scene. Awake and Start read saved
 * settings, find parts by name and reset the many static fields that other scripts read and set.
 * FixedUpdate picks one mode per physics step: paused, helipad, catapult, replay, or live flight.
 * In live flight it records the player, carrier and destroyer into ring buffers, then applies
 * lift, drag, thrust and yaw torque from joystick or tilt input. Update turns the filtered input
 * into pitch and roll and moves the flaps, stabilizers, wing trails and sea. Coroutines time the
 * catapult launch, gear, hook, win sound and reload, and weapon groups feed the HUD and firing.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class JetController : MonoBehaviour
{
	public Joystick moveJoystick;

	public Transform cameraPivot;

	public float forwardSpeed;

	public float backwardSpeed;

	public float sidestepSpeed;

	public float jumpSpeed;

	public float inAirMultiplier;

	public Vector2 rotationSpeed;

	public float tiltPositiveYAxis;

	public float tiltNegativeYAxis;

	public float tiltXAxisMinimum;

	public int tiltYAxisMinimum;

	/// <summary>
	/// Cleared at the start of each live physics step and rebuilt from the filtered input, with y =
	/// -acceleration.x and x = -acceleration.y; Update scales it into pitch and roll.
	/// </summary>
	[NonSerialized]
	public static Vector2 camRotation;

	public GameObject FlarePrefab;

	/// <summary>
	/// Found by the name "CVN" in Start; it is recorded for replay, and the jet is parented to it
	/// once it sits on the deck with thrust left.
	/// </summary>
	private GameObject carrier;

	private Vector3 intCarrierPos;

	private GameObject FlapL;

	private GameObject FlapR;

	private Transform thisTransform;

	private Vector3 cameraVelocity;

	private Vector3 velocity;

	private bool canJump;

	private bool showWingTrails;

	public Camera MainCamera;

	private ParticleEmitter RightWingTrail;

	private ParticleEmitter LeftWingTrail;

	public AudioClip ActLanding;

	public float stallSpeed;

	public GameObject winSoundController;

	[NonSerialized]
	public static int wireTrapped = -1;

	public JetController()
	{
		forwardSpeed = 4;
		backwardSpeed = 1;
		sidestepSpeed = 1;
		jumpSpeed = 8;
		inAirMultiplier = 0.25f;
		rotationSpeed = new Vector2(50, 25);
		canJump = true;
		stallSpeed = 14.30528f;
		kReplayBufferMax = 2048;
		// The replay buffers are sized after kReplayBufferMax is set, and Awake fills every slot
		// before the first recording.
		recordedPlayerPos = new Array(kReplayBufferMax);
		recordedPlayerRot = new Array(kReplayBufferMax);
		recordedCVNPos = new Array(kReplayBufferMax);
		recordedCVNRot = new Array(kReplayBufferMax);
		recordedDDGPos = new Array(kReplayBufferMax);
		recordedDDGRot = new Array(kReplayBufferMax);
		// Computed once, when the object is built, from the static wind values as they stand at
		// that moment.
		WindForce = WindDirection * WindSpeed;
		// Weapon groups are indexed by the group id passed to LoadWeapon, and each slot stays null
		// until its first weapon is loaded.
		weapons = new Array(5);
		endFrame = -1;
	}

	[NonSerialized]
	public static float jet_velocity;

	[NonSerialized]
	public static bool jetAlive = true;

	[NonSerialized]
	public static bool playerrecord = true;

	[NonSerialized]
	public static bool cvnrecord = true;

	[NonSerialized]
	public static bool ddgrecord = true;

	[NonSerialized]
	public static bool onCarrierDeck;

	[NonSerialized]
	public static bool OnHeliPad;

	[NonSerialized]
	public static Vector3 WindDirection = Vector3.right;

	[NonSerialized]
	public static bool OnCatapult = true;

	[NonSerialized]
	public static float wheelFriction;

	[NonSerialized]
	public static bool onGround;

	public int landedSpeed;

	[NonSerialized]
	public static float thrust;

	[NonSerialized]
	public static float rudder;

	[NonSerialized]
	public static float deltaThrust;

	[NonSerialized]
	public static float deltaRudder;

	public int lastUpdate;

	public bool winshown;

	public Transform FlareSource;

	/// <summary>
	/// Starts at 2048; when replay begins on a ring that never wrapped, it is cut down to the
	/// number of slots that were used.
	/// </summary>
	private int kReplayBufferMax;

	[NonSerialized]
	public static bool playback;

	/// <summary>
	/// Ring cursor shared by recording and playback; it is always advanced and wrapped before a
	/// slot is read or written.
	/// </summary>
	private int recordIndex;

	/// <summary>
	/// The slot written most recently, which playback uses as its end frame.
	/// </summary>
	private int maxRecordIndex;

	private Array recordedPlayerPos;

	private Array recordedPlayerRot;

	private Array recordedCVNPos;

	private Array recordedCVNRot;

	private Array recordedDDGPos;

	private Array recordedDDGRot;

	private GameObject ddg;

	public GameObject BodyObject;

	public AudioClip ExternalIdle;

	public AudioClip Idle;

	[NonSerialized]
	public static int sensitivity;

	[NonSerialized]
	public static float tiltzcalibration;

	[NonSerialized]
	public static float tiltycalibration;

	[NonSerialized]
	public static float tiltxcalibration;

	public AudioClip wireCatch;

	public GameObject sea;

	public GameObject seaShader;

	[NonSerialized]
	public static float speed;

	[NonSerialized]
	public static float height;

	[NonSerialized]
	public static int WindSpeed;

	private Vector3 WindForce;

	[NonSerialized]
	public static bool playedAct;

	[NonSerialized]
	public static bool gearDown;

	[NonSerialized]
	public static float gearP;

	[NonSerialized]
	public static float flapAngle;

	[NonSerialized]
	public static float flapMoveSpeed;

	[NonSerialized]
	public static bool useTilt;

	[NonSerialized]
	public static bool hookDown;

	public GameObject GearUpDownBtn;

	public GameObject CarrierLaunchBtn;

	public GameObject jetHook;

	public AudioClip tireScreech;

	private ParticleEmitter rearRightTireSmoke;

	private ParticleEmitter rearLeftTireSmoke;

	private Animation animationGear;

	private Animation animationHook;

	private string WinMessageText;

	private string WireText;

	private GameObject HSabilizerL;

	private GameObject HSabilizerR;

	private GameObject player;

	private Vector3 acceleration;

	public GameObject currentMissleTarget;

	private GameObject hudgunmarker;

	private GameObject hudmisslemarker;

	/// <summary>
	/// 0 means no group is selected; otherwise the group is weapons[weaponIndex - 1].
	/// </summary>
	private int weaponIndex;

	/// <summary>
	/// Each element is an Array of weapon GameObjects, and element 0 is the next one to fire.
	/// </summary>
	public Array weapons;

	private bool capulting;

	[NonSerialized]
	public static JetConfig jetconfig;

	private GameObject lScen;

	private GameObject cvnobj;

	private GameObject hudobj;

	private GameObject[] flareSources;

	private bool replayStarted;

	/// <summary>
	/// The slot at which playback stops and loads level 0.
	/// </summary>
	private float endFrame;

	/// <summary>
	/// Built by CalibrateAccelerometer and applied to every tilt reading by FixAcceleration.
	/// </summary>
	[NonSerialized]
	public static Matrix4x4 calibrationMatrix;

	/// <summary>
	/// Low-pass state for the control input; it eases toward the raw input each physics step.
	/// </summary>
	public Vector3 filter;

	/// <summary>
	/// Seconds of extra takeoff lift remaining. Update arms it while the jet is on the ground, and
	/// FixedUpdate spends it.
	/// </summary>
	private float takeOffLift;

	private Vector2 scaledCamRot;

	/// <summary>
	/// Set the first time recording wraps past the end of the ring.
	/// </summary>
	private bool cbufferFilled;

	/// <summary>
	/// Reloads the current level after the delay; MissileHit starts it with 4 seconds.
	/// </summary>
	public virtual System.Collections.IEnumerator DelayedReload(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Once jetAlive is false, FixedUpdate makes the body kinematic and Update stops steering.
	/// </summary>
	public virtual void MissileHit()
	{
		JetController.jetAlive = false;
		((playercollisions)gameObject.GetComponent(typeof(playercollisions))).DelayedDestoryWithSound(0f);
		StartCoroutine(DelayedReload(4f));
	}

	/// <summary>
	/// With no FlareSource set, a flare is spawned at each tagged source found in Start, 0.15 s
	/// apart. Otherwise a single flare is spawned at FlareSource.
	/// </summary>
	public virtual System.Collections.IEnumerator DeployFlare()
	{
		GameObject flare = null;
		if (!FlareSource)
		{
			foreach (GameObject source in flareSources)
			{
				flare = (GameObject)UnityEngine.Object.Instantiate(FlarePrefab, source.transform.position, Quaternion.identity);
				// A source with a FlareSourceForce pushes its flare with that force through the
				// flare's constant force.
				FlareSourceForce flareSourceForce = (FlareSourceForce)source.GetComponent(typeof(FlareSourceForce));
				if (flareSourceForce)
				{
					flare.constantForce.force = flareSourceForce.flareForce;
				}
				yield return new WaitForSeconds(0.15f);
			}
			yield break;
		}
		flare = (GameObject)UnityEngine.Object.Instantiate(FlarePrefab, FlareSource.position, Quaternion.identity);
	}

	/// <summary>
	/// Setting capulting makes FixedUpdate push the jet forward and zero the input. The coroutines
	/// then run on a schedule measured from this call: off the catapult at 1.85 s, gear up at 3 s,
	/// and flaps up at 4 s.
	/// </summary>
	public virtual void CarrierLaunch()
	{
		rearRightTireSmoke.Emit();
		rearLeftTireSmoke.Emit();
		capulting = true;
		StartCoroutine_Auto(DelayedOffCatapult(1.85f));
		StartCoroutine_Auto(DelayedRaiseLandingGear(3f));
		StartCoroutine_Auto(DelayedFlapsUp(4f));
	}

	public virtual System.Collections.IEnumerator DelayedOffCatapult(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		JetController.OnCatapult = false;
		capulting = false;
	}

	/// <summary>
	/// MoveFlaps eases by deltaTime / flapMoveSpeed, so a value of 3 moves the flaps far more
	/// slowly than the 0.1 set in Start.
	/// </summary>
	public virtual System.Collections.IEnumerator DelayedFlapsUp(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		flapMoveSpeed = 3;
		flapAngle = 0;
	}

	public virtual System.Collections.IEnumerator DelayedFlapsDown(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		flapMoveSpeed = 3;
		flapAngle = -30;
	}

	public virtual System.Collections.IEnumerator HookUp(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		animationHook["HookUp"].speed = 1f;
		animationHook.Play("HookUp");
	}

	/// <summary>
	/// Plays the HookUp clip backward from its end, so lowering starts from the raised pose.
	/// </summary>
	public virtual System.Collections.IEnumerator HookDown(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		animationHook["HookUp"].speed = -1f;
		animationHook["HookUp"].time = animationHook["HookUp"].length;
		animationHook.Play("HookUp");
	}

	public virtual System.Collections.IEnumerator DelayedRaiseLandingGear(float waitTime)
	{
		print("DelayedRaiseLandingGear");
		yield return new WaitForSeconds(waitTime);
		animationGear["GearUp"].speed = 1f;
		animationGear.Play("GearUp");
		JetController.gearDown = false;
	}

	/// <summary>
	/// Same reverse-playback approach as HookDown, applied to the GearUp clip; gearDown turns on
	/// the extra gear drag in FixedUpdate.
	/// </summary>
	public virtual System.Collections.IEnumerator DelayedLowerLandingGear(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		animationGear["GearUp"].speed = -1f;
		animationGear["GearUp"].time = animationGear["GearUp"].length;
		animationGear.Play("GearUp");
		JetController.gearDown = true;
	}

	/// <summary>
	/// Fills slots 0 to kReplayBufferMax - 1, so playback never unboxes an empty slot; it is called
	/// in Awake while the size is still 2048.
	/// </summary>
	public virtual void ResetTransformArray(Array arrayItem)
	{
		int index = 0;
		while (index < kReplayBufferMax)
		{
			arrayItem[index] = new Vector3(0f, 0f, 0f);
			index++;
		}
	}

	public virtual void ResetQuantArray(Array arrayItem)
	{
		int index = 0;
		while (index < kReplayBufferMax)
		{
			arrayItem[index] = Quaternion.identity;
			index++;
		}
	}

	/// <summary>
	/// A saved value of 0 is treated as unset, so the static keeps whatever value it already held.
	/// JetConfig is read here, before Start, because Start and FixedUpdate use its thrust and drag
	/// values.
	/// </summary>
	public virtual void Awake()
	{
		if (PlayerPrefs.GetFloat("tiltxcalibration") != 0f)
		{
			JetController.tiltxcalibration = PlayerPrefs.GetFloat("tiltxcalibration");
		}
		if (PlayerPrefs.GetFloat("tiltycalibration") != 0f)
		{
			JetController.tiltycalibration = PlayerPrefs.GetFloat("tiltycalibration");
		}
		if (PlayerPrefs.GetFloat("tiltzcalibration") != 0f)
		{
			JetController.tiltzcalibration = PlayerPrefs.GetFloat("tiltzcalibration");
		}
		if (PlayerPrefs.GetInt("sensitivity") != 0)
		{
			JetController.sensitivity = PlayerPrefs.GetInt("sensitivity");
		}
		CalibrateAccelerometer();
		seaShader = GameObject.Find("sea");
		ResetTransformArray(recordedPlayerPos);
		ResetTransformArray(recordedCVNPos);
		ResetTransformArray(recordedDDGPos);
		ResetQuantArray(recordedPlayerRot);
		ResetQuantArray(recordedCVNRot);
		ResetQuantArray(recordedDDGRot);
		OnHeliPad = false;
		HeliPadWin.onPad = false;
		HeliPadWin.gameWon = false;
		// JetConfig has to be on the same GameObject, since every later jetconfig read depends on
		// it.
		jetconfig = (JetConfig)gameObject.GetComponent(typeof(JetConfig));
		thrust = jetconfig.DefaultThrust;
		deltaThrust = thrust;
		deltaRudder = 0;
		JetController.jet_velocity = jetconfig.initalVelocity;
	}

	/// <summary>
	/// Statics persist across level loads, so Start resets the flight, win and catapult state that
	/// the previous run may have left behind.
	/// </summary>
	public virtual void Start()
	{
		if (!FlareSource)
		{
			flareSources = GameObject.FindGameObjectsWithTag("FlareSource");
		}
		// Wing trails are enabled only at the Simple quality level.
		if (QualitySettings.currentLevel != QualityLevel.Simple)
		{
			showWingTrails = false;
		}
		else
		{
			showWingTrails = true;
		}
		ddg = GameObject.Find("DDG");
		HSabilizerL = GameObject.Find("HStabilizerLeft");
		HSabilizerR = GameObject.Find("HStabilizerRIght");
		player = GameObject.Find("Player");
		carrier = GameObject.Find("CVN");
		intCarrierPos = carrier.transform.position;
		moveJoystick = (Joystick)UnityEngine.Object.FindObjectOfType(typeof(Joystick));
		if (moveJoystick)
		{
			moveJoystick.ResetJoystick();
		}
		FlapL = GameObject.Find("FlapLeft");
		FlapR = GameObject.Find("FlapsRight");
		if (GameObject.Find("RightWingTrailPoint"))
		{
			RightWingTrail = (ParticleEmitter)GameObject.Find("RightWingTrailPoint").GetComponentInChildren(typeof(ParticleEmitter));
		}
		if (GameObject.Find("LeftWingTrailPoint"))
		{
			LeftWingTrail = (ParticleEmitter)GameObject.Find("LeftWingTrailPoint").GetComponentInChildren(typeof(ParticleEmitter));
		}
		jetHook = GameObject.Find("Hook");
		if (GameObject.Find("LeftRearWheel"))
		{
			rearRightTireSmoke = (ParticleEmitter)GameObject.Find("LeftRearWheel").GetComponentInChildren(typeof(ParticleEmitter));
		}
		if (GameObject.Find("RIghtRearWheel"))
		{
			rearLeftTireSmoke = (ParticleEmitter)GameObject.Find("RIghtRearWheel").GetComponentInChildren(typeof(ParticleEmitter));
		}
		if (GameObject.Find("landingGear"))
		{
			animationGear = (Animation)GameObject.Find("landingGear").GetComponentInChildren(typeof(Animation));
		}
		if (GameObject.Find("Hook"))
		{
			animationHook = (Animation)GameObject.Find("Hook").GetComponentInChildren(typeof(Animation));
		}
		hudgunmarker = GameObject.Find("HUDGun");
		hudmisslemarker = GameObject.Find("HUDMissle");
		// A saved value of "nottiltcontrol" above 0 selects the on-screen joystick instead of
		// tilt.
		if (PlayerPrefs.GetInt("nottiltcontrol") > 0)
		{
			useTilt = false;
		}
		else
		{
			useTilt = true;
		}
		flapMoveSpeed = 0.1f;
		flapAngle = -30;
		gearP = 0;
		gearDown = true;
		wheelFriction = 0;
		// playedAct is static, so this clip plays at most once per run, and only in level 1 when
		// no ObjectiveHelp object exists.
		if (!playedAct && Application.loadedLevel == 1 && GameObject.Find("ObjectiveHelp") == null)
		{
			audio.clip = ActLanding;
			audio.Play();
			playedAct = true;
		}
		rigidbody.constantForce.enabled = true;
		rigidbody.isKinematic = false;
		thrust = jetconfig.DefaultThrust;
		deltaThrust = thrust;
		deltaRudder = 0;
		JetController.playback = false;
		JetController.jetAlive = true;
		winshown = false;
		onCarrierDeck = false;
		onGround = false;
		wireTrapped = -1;
		thisTransform = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void PlayWireCatchSound()
	{
		audio.clip = wireCatch;
		audio.Play();
	}

	public virtual void ReplayIn5()
	{
		StartCoroutine_Auto(Replay(5f));
	}

	/// <summary>
	/// After the delay it blocks pausing, deactivates each overlay found by name (names that are
	/// not found yield null and are skipped), silences the main camera audio and loads level 0. The
	/// record flags are then restored.
	/// </summary>
	public virtual System.Collections.IEnumerator Replay(float waitTime)
	{
		AudioSource waiting;
		yield return new WaitForSeconds(waitTime);
		MainScript mainScript = (MainScript)GameObject.Find("LoadScene").GetComponent("MainScript");
		mainScript.disablePause = true;
		Array disableTargetObjects = new Array();
		disableTargetObjects.Push(GameObject.Find("Pause Menu"));
		disableTargetObjects.Push(GameObject.Find("windows hud"));
		disableTargetObjects.Push(GameObject.Find("Mac hud"));
		disableTargetObjects.Push(GameObject.Find("pause Winphone"));
		disableTargetObjects.Push(GameObject.Find("Unity Remote"));
		disableTargetObjects.Push(GameObject.Find("ADBannerView"));
		foreach (object current in disableTargetObjects)
		{
			GameObject target = current as GameObject;
			if (target)
			{
				target.SetActiveRecursively(false);
			}
		}
		waiting = (AudioSource)GameObject.Find("Main Camera").GetComponent(typeof(AudioSource));
		if (waiting != null)
		{
			waiting.enabled = false;
		}
		Application.LoadLevel(0);
		JetController.jetAlive = true;
		JetController.playerrecord = true;
		JetController.cvnrecord = true;
		JetController.ddgrecord = true;
		onCarrierDeck = false;
	}

	public virtual System.Collections.IEnumerator PlayWinSound(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		((MainScript)GameObject.Find("LoadScene").GetComponent(typeof(MainScript))).PlayWinSound();
	}

	/// <summary>
	/// Each frame it moves both flaps a fraction deltaTime / flapMoveSpeed toward flapAngle. For
	/// example, 0.02 / 0.1 = 0.2 during the start and about 0.0067 after DelayedFlapsUp. Only the
	/// left flap is checked against the target.
	/// </summary>
	public virtual void MoveFlaps()
	{
		if (FlapL != null && FlapR != null && FlapL.transform.localRotation != Quaternion.Euler(flapAngle, 0f, 0f))
		{
			FlapL.transform.localRotation = Quaternion.Lerp(FlapL.transform.localRotation, Quaternion.Euler(flapAngle, 0f, 0f), Time.deltaTime / flapMoveSpeed);
			FlapR.transform.localRotation = Quaternion.Lerp(FlapR.transform.localRotation, Quaternion.Euler(flapAngle, 0f, 0f), Time.deltaTime / flapMoveSpeed);
		}
	}

	public virtual bool DoesHaveWeapons()
	{
		return true;
	}

	/// <summary>
	/// The group index arrives boxed, and -1 means none; this matches GetCurrentWeaponGroup when
	/// weaponIndex is 0. The group's first weapon fires, and non-gun weapons are first aimed at
	/// currentMissleTarget.
	/// </summary>
	public virtual void FireWeapon(object GroupIndex)
	{
		if ((int)GroupIndex != -1)
		{
			print("FireWeapon(GroupIndex) " + GroupIndex);
			Array group = (Array)weapons[(int)GroupIndex];
			if (group.length <= 0)
			{
				print("empty");
				return;
			}
			GameObject weaponObject = (GameObject)group[0];
			weapon weapon = (weapon)weaponObject.GetComponent(typeof(weapon));
			if (currentMissleTarget && weapon.type != "gun")
			{
				weapon.Target(currentMissleTarget);
			}
			weapon.Fire();
			// A spent weapon is removed, so the next one in the group becomes element 0.
			if (weapon.count < 1)
			{
				group.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Returns "count x title" for non-gun groups, for example 3 weapons titled "AIM" give "3 x
	/// AIM". A gun shows only its title, no selection or an empty group gives an empty string, and
	/// an index past the end gives null.
	/// </summary>
	public virtual string GetCurrentWeaponGroupTitle()
	{
		int realIndex = weaponIndex - 1;
		string result;
		if (realIndex == -1)
		{
			result = string.Empty;
		}
		else if (realIndex < weapons.length)
		{
			print("realIndex " + realIndex);
			Array group = (Array)weapons[realIndex];
			if (group == null)
			{
				result = string.Empty;
			}
			else if (group.length < 1)
			{
				result = string.Empty;
			}
			else
			{
				GameObject weaponObject = (GameObject)group[0];
				weapon weapon = (weapon)weaponObject.GetComponent(typeof(weapon));
				if (weapon.title != "Gun")
				{
					result = group.length + " x " + weapon.title;
				}
				else
				{
					result = weapon.title;
				}
			}
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Mirrors GetCurrentWeaponGroupTitle: a gun group counts as 1 whatever its length, and every
	/// empty case returns 0.
	/// </summary>
	public virtual int GetCurrentWeaponGroupCount()
	{
		int realIndex = weaponIndex - 1;
		int result;
		if (realIndex == -1)
		{
			result = 0;
		}
		else if (realIndex < weapons.length)
		{
			print("realIndex " + realIndex);
			Array group = (Array)weapons[realIndex];
			if (group == null)
			{
				result = 0;
			}
			else if (group.length < 1)
			{
				result = 0;
			}
			else
			{
				GameObject weaponObject = (GameObject)group[0];
				weapon weapon = (weapon)weaponObject.GetComponent(typeof(weapon));
				if (weapon.title != "Gun")
				{
					result = group.length;
				}
				else
				{
					result = 1;
				}
			}
		}
		else
		{
			result = 0;
		}
		return result;
	}

	public virtual int GetCurrentWeaponGroup()
	{
		return weaponIndex - 1;
	}

	/// <summary>
	/// Shows the gun or missile marker according to the head weapon's hudType; any other hudType
	/// leaves both markers as they were.
	/// </summary>
	public virtual void WeaponCycledLoadHud()
	{
		print(weaponIndex);
		if (weaponIndex == 0)
		{
			hudgunmarker.renderer.enabled = false;
			hudmisslemarker.renderer.enabled = false;
			return;
		}
		Array group = (Array)weapons[weaponIndex - 1];
		if (group == null || group.length < 1)
		{
			hudgunmarker.renderer.enabled = false;
			hudmisslemarker.renderer.enabled = false;
			return;
		}
		GameObject weaponObject = (GameObject)group[0];
		weapon weapon = (weapon)weaponObject.GetComponent(typeof(weapon));
		if (weapon.hudType == "gun")
		{
			hudgunmarker.renderer.enabled = true;
			hudmisslemarker.renderer.enabled = false;
		}
		else if (weapon.hudType == "missle")
		{
			hudgunmarker.renderer.enabled = false;
			hudmisslemarker.renderer.enabled = true;
		}
	}

	/// <summary>
	/// Never selects 0. With 5 groups, index 5 becomes 6 and wraps to 1, and a null group also
	/// falls back to 1.
	/// </summary>
	public virtual void CycleWeaponGroupNextWeapon()
	{
		weaponIndex++;
		// Past the last group the index wraps back to the first.
		if (weaponIndex > weapons.length)
		{
			weaponIndex = 1;
		}
		int realIndex = weaponIndex - 1;
		print(" weapons[realIndex]" + realIndex);
		Array group = (Array)weapons[realIndex];
		if (group == null)
		{
			print("null group");
			weaponIndex = 1;
		}
		WeaponCycledLoadHud();
	}

	/// <summary>
	/// Includes 0 (no weapon) in the cycle. Empty groups are skipped by recursing, and a null group
	/// ends the cycle at 0. For example, with only group 1 loaded, index 1 goes to 2, finds null,
	/// and returns to 0.
	/// </summary>
	public virtual void CycleWeaponGroup()
	{
		weaponIndex++;
		if (weaponIndex > weapons.length)
		{
			weaponIndex = 0;
		}
		int realIndex = weaponIndex - 1;
		print(" weapons[realIndex]" + realIndex);
		Array group = weaponIndex == 0 ? null : (Array)weapons[realIndex];
		if (group == null)
		{
			print("null group");
			weaponIndex = 0;
		}
		else if (group.length < 1)
		{
			CycleWeaponGroup();
		}
		WeaponCycledLoadHud();
	}

	/// <summary>
	/// The weapon is spawned at the named mount point with a zero local pose and tied to this
	/// rigidbody. It is then appended to its group, and the group's Array is created the first time
	/// that group id is used.
	/// </summary>
	public virtual void LoadWeapon(GameObject weaponPrefab, object mpointtxt, object count, object groupid)
	{
		GameObject mountPoint = GameObject.Find((string)mpointtxt);
		GameObject weaponObject = (GameObject)UnityEngine.Object.Instantiate(weaponPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		weaponObject.transform.parent = mountPoint.transform;
		weaponObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		weaponObject.transform.localRotation = Quaternion.identity;
		weapon weapon = (weapon)weaponObject.GetComponent(typeof(weapon));
		weapon.parent = gameObject;
		weapon.parentRB = (Rigidbody)GetComponent(typeof(Rigidbody));
		weapon.count = (int)count;
		if (weapons[(int)groupid] == null)
		{
			weapons[(int)groupid] = new Array();
		}
		((Array)weapons[(int)groupid]).Push(weaponObject);
	}

	public virtual Vector3 FixAcceleration(Vector3 accelerator)
	{
		return calibrationMatrix.MultiplyVector(accelerator);
	}

	/// <summary>
	/// Builds the rotation that takes (0,0,-1) onto the saved calibration vector and stores its
	/// inverse. A reading equal to the calibration then maps back to (0,0,-1). When all three saved
	/// values are 0, the zero vector is used.
	/// </summary>
	public static void CalibrateAccelerometer()
	{
		Vector3 calibration;
		if (PlayerPrefs.GetFloat("tiltxcalibration") == 0f && PlayerPrefs.GetFloat("tiltycalibration") == 0f && PlayerPrefs.GetFloat("tiltzcalibration") == 0f)
		{
			calibration = new Vector3(0f, 0f, 0f);
		}
		else
		{
			calibration = new Vector3(PlayerPrefs.GetFloat("tiltxcalibration"), PlayerPrefs.GetFloat("tiltycalibration"), PlayerPrefs.GetFloat("tiltzcalibration"));
		}
		Quaternion rotation = Quaternion.FromToRotation(new Vector3(0f, 0f, -1f), calibration);
		JetController.calibrationMatrix = Matrix4x4.TRS(Vector3.zero, rotation, new Vector3(1f, 1f, 1f)).inverse;
	}

	/// <summary>
	/// Only one mode runs per step, in this order: paused turns gravity off, the helipad enables
	/// the orbit camera, the catapult pushes forward, playback replays, a live jet records and
	/// flies, and a dead jet turns kinematic.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (MainScript.paused)
		{
			rigidbody.useGravity = false;
			return;
		}
		rigidbody.useGravity = true;
		if (OnHeliPad)
		{
			print(typeof(Camera));
			print(Camera.current);
			OrbitCamera orbitCamera = (OrbitCamera)Camera.main.GetComponent(typeof(OrbitCamera));
			if (!orbitCamera.enabled)
			{
				orbitCamera.enabled = true;
			}
		}
		else if (OnCatapult)
		{
			if (capulting)
			{
				// Moves the transform directly at 40 units per second while the launch runs.
				transform.position = transform.position + transform.forward * 40 * Time.deltaTime;
			}
		}
		else if (playback)
		{
			if (!replayStarted)
			{
				// Replay is set up once. For example, if the ring never wrapped and the last slot
				// written was 99, the size becomes 100, endFrame 99 and recordIndex 100. The first
				// step then shows slot 1, which is the first slot recording wrote, and the last
				// step shows slot 99.
				replayStarted = true;
				// If the ring never wrapped, the buffer length is cut down to the slots up to the last
				// one written so the modulo arithmetic covers only filled slots.
				if (!cbufferFilled)
				{
					kReplayBufferMax = maxRecordIndex + 1;
				}
				endFrame = maxRecordIndex % kReplayBufferMax;
				recordIndex = maxRecordIndex % kReplayBufferMax + 1;
			}
			// One slot is shown per physics step until the cursor reaches endFrame, and then level
			// 0 loads.
			if (recordIndex % kReplayBufferMax != endFrame)
			{
				// recordIndex is incremented and wrapped before it is read.
				recordIndex++;
				recordIndex %= kReplayBufferMax;
				if (playerrecord)
				{
					print(recordIndex);
					transform.position = (Vector3)recordedPlayerPos[recordIndex];
					transform.rotation = (Quaternion)recordedPlayerRot[recordIndex];
				}
				if (cvnrecord && carrier)
				{
					carrier.transform.position = (Vector3)recordedCVNPos[recordIndex];
					carrier.transform.rotation = (Quaternion)recordedCVNRot[recordIndex];
				}
				if (ddgrecord && ddg)
				{
					ddg.transform.position = (Vector3)recordedDDGPos[recordIndex];
					ddg.transform.rotation = (Quaternion)recordedDDGRot[recordIndex];
				}
			}
			else
			{
				Application.LoadLevel(0);
			}
		}
		else if (JetController.jetAlive)
		{
			// For example, index 2047 becomes 2048, which sets the wrap flag, and then wraps to
			// slot 0.
			recordIndex++;
			// The wrap flag is set once the index reaches the buffer length, and playback reads it
			// to tell a full ring from a partial one.
			if (recordIndex >= kReplayBufferMax)
			{
				cbufferFilled = true;
			}
			recordIndex %= kReplayBufferMax;
			if (playerrecord)
			{
				recordedPlayerPos[recordIndex] = transform.position;
				recordedPlayerRot[recordIndex] = transform.rotation;
			}
			if (cvnrecord && carrier)
			{
				recordedCVNPos[recordIndex] = carrier.transform.position;
				recordedCVNRot[recordIndex] = carrier.transform.rotation;
			}
			if (ddgrecord && ddg)
			{
				recordedDDGPos[recordIndex] = ddg.transform.position;
				recordedDDGRot[recordIndex] = ddg.transform.rotation;
			}
			maxRecordIndex = recordIndex;
			// While positive thrust remains on the deck, the jet rides with the carrier, its
			// constant force is turned off, and thrust decays. The first pass also shows the
			// landing result and schedules Replay.
			if (onCarrierDeck && !(thrust <= 0f))
			{
				gameObject.transform.parent = carrier.transform;
				rigidbody.constantForce.enabled = false;
				thrust = Mathf.Lerp(thrust, 0.0f, Time.deltaTime / 0.3f);
				OrbitCamera orbitCamera2 = (OrbitCamera)MainCamera.GetComponent(typeof(OrbitCamera));
				if (!orbitCamera2.enabled)
				{
					orbitCamera2.enabled = true;
				}
				if (!winshown)
				{
					GameObject.Find("HUD").SetActiveRecursively(false);
					StartCoroutine_Auto(Replay(5f));
					winshown = true;
					// Wire 3 gives "Perfect landing !" plus the win sound after 2 s. Wires 1, 2
					// and 4 give "Good landing !", and -1 or any other value gives the "Hit
					// Warning" text.
					if (wireTrapped == 3)
					{
						WinMessageText = "Perfect landing !";
						StartCoroutine_Auto(PlayWinSound(2f));
					}
					else
					{
						WinMessageText = "Good landing !";
					}
					WireText = "Hit ";
					switch (wireTrapped)
					{
					case 1:
						WireText += "1st wire";
						break;
					case 2:
						WireText += "2nd wire";
						break;
					case 3:
						WireText += "3rd wire";
						break;
					case 4:
						WireText += "4th wire";
						break;
					default:
						WireText += "Warning";
						break;
					}
					MainScript mainScript = (MainScript)GameObject.Find("LoadScene").GetComponent(typeof(MainScript));
					mainScript.ShowGameWinMsg(WinMessageText, WireText, wireTrapped == 3);
				}
			}
			else if (onCarrierDeck && !(thrust > 10f))
			{
				rigidbody.isKinematic = true;
			}
			// Angular velocity is cleared each step. Rotation then comes only from Update's Rotate
			// and the yaw torque added at the end of this step.
			if (!rigidbody.isKinematic)
			{
				rigidbody.angularVelocity = Vector3.zero;
			}
			Vector3 currentVelocity = rigidbody.velocity;
			JetController.speed = currentVelocity.magnitude;
			// Multiplies y by the feet-per-metre factor and adds 21.
			height = transform.position.y * 3.28084f + 21f;
			Vector3 localVelocity = transform.InverseTransformDirection(currentVelocity);
			float verticalFlow = localVelocity.y;
			float backwardFlow = 0f - localVelocity.z;
			// Angle of attack is in radians, taken from the local velocity. For pure forward
			// flight at (0,0,v), atan2(-v, 0) = -π/2, so the angle is π/2 ≈ 1.571.
			float angleOfAttack = (0f - Mathf.Atan2(backwardFlow, verticalFlow));
			float dragCoefficient;
			if (gearDown)
			{
				dragCoefficient = jetconfig.dragCoff + jetconfig.dragGear;
			}
			else
			{
				dragCoefficient = jetconfig.dragCoff;
			}
			float areaC = jetconfig.areaC;
			// Density falls linearly with height: 0.95 at y = 0 and about 0.895 at y = 1000.
			float airDensity = 0.95f - 5.492126E-05f * transform.position.y;
			// Drag scales with squared speed, drag coefficient, area and the angle of attack.
			float drag = 0.5f * airDensity * currentVelocity.sqrMagnitude * dragCoefficient * areaC * angleOfAttack;
			float liftCoefficient = jetconfig.liftCoffMax * angleOfAttack;
			// Lift grows with speed to the power 2.5 and is divided by mass to give an
			// acceleration, and then 9.81 is subtracted.
			float lift = (0.5f * airDensity * Mathf.Pow(JetController.speed, 2.5f) * areaC * liftCoefficient) / rigidbody.mass - 9.81f;
			if (jetconfig.helicopter)
			{
				// Thrust eases toward deltaThrust at the rate t = deltaTime / mass × 100000 for
				// the helicopter and × 1000 otherwise. For example, mass 10000 at a 0.02 s step
				// gives 0.002 per step for the jet.
				thrust = Mathf.Lerp(thrust, deltaThrust, Time.deltaTime / rigidbody.mass * 100000);
			}
			else
			{
				thrust = Mathf.Lerp(thrust, deltaThrust, Time.deltaTime / rigidbody.mass * 1000);
			}
			// At any ordinary step, deltaTime × 1000 is above 1, and Lerp clamps it, so rudder
			// snaps to deltaRudder.
			rudder = Mathf.Lerp(rudder, deltaRudder, Time.deltaTime * 1000);
			if (jetconfig.helicopter)
			{
				// The pitch angle is tripled and clamped to ±360 degrees to split the rotor force.
				// For example, 10° becomes 30°, so cos 30° of the force goes up and sin 30° goes
				// forward.
				float rotorForce = (thrust * jetconfig.kMaxThrust - drag) * Time.deltaTime;
				float pitchAngle = transform.localEulerAngles.x * 3;
				if (pitchAngle > 360f)
				{
					pitchAngle = 360f;
				}
				else if (pitchAngle < -360f)
				{
					pitchAngle = -360f;
				}
				rigidbody.AddRelativeForce(0f, rotorForce * Mathf.Cos(pitchAngle * ((float)Math.PI / 180f)), rotorForce * Mathf.Sin(pitchAngle * ((float)Math.PI / 180f)), ForceMode.Acceleration);
			}
			else
			{
				// The boost, in the body's up direction, grows with speed and lasts until the
				// armed seconds run out.
				if (takeOffLift > 0f)
				{
					rigidbody.AddRelativeForce(Vector3.up * rigidbody.mass * 0.36f * JetController.speed);
					print("BS LIFTING");
					takeOffLift -= Time.deltaTime;
				}
				// Lift goes on the local y axis, and the forward term (thrust × kMaxThrust − drag)
				// × deltaTime goes on z, both as accelerations.
				rigidbody.AddRelativeForce(0f, lift, (thrust * jetconfig.kMaxThrust - drag) * Time.deltaTime, ForceMode.Acceleration);
			}
			float tiltSensitivity;
			// Sensitivity 0 maps to 1.2, 1 to 1.8, 2 to 0.8, and any other value to 1.2; level 2
			// then multiplies the result by 1.6.
			switch (JetController.sensitivity)
			{
			case 0:
				tiltSensitivity = 1.2f;
				break;
			case 1:
				tiltSensitivity = 1.8f;
				break;
			case 2:
				tiltSensitivity = 0.8f;
				break;
			default:
				tiltSensitivity = 1.2f;
				break;
			}
			if (Application.loadedLevel == 2)
			{
				tiltSensitivity *= 1.6f;
			}
			camRotation = Vector2.zero;
			if (!useTilt)
			{
				if (!moveJoystick)
				{
					moveJoystick = (Joystick)UnityEngine.Object.FindObjectOfType(typeof(Joystick));
				}
				if (moveJoystick)
				{
					// A full deflection of 1 becomes 0.4. The stick's y drives acceleration.x
					// (pitch) and its negated x drives acceleration.y (roll).
					Vector2 stickPosition = new Vector2(Joystick.position.x, Joystick.position.y);
					if (stickPosition.y != 0f)
					{
						acceleration.x = stickPosition.y / 2.5f;
					}
					else
					{
						acceleration.x = 0;
					}
					if (stickPosition.x != 0f)
					{
						acceleration.y = (0f - stickPosition.x) / 2.5f;
					}
					else
					{
						acceleration.y = 0f;
					}
				}
			}
			else
			{
				Vector3 rawAcceleration = Input.acceleration;
				// When no calibration is saved, 0.5 is added to the x reading before the matrix is
				// applied.
				if (JetController.tiltzcalibration == 0f && JetController.tiltxcalibration == 0f && JetController.tiltycalibration == 0f)
				{
					rawAcceleration.x = rawAcceleration.x + 0.5f;
				}
				acceleration = FixAcceleration(rawAcceleration);
				acceleration *= tiltSensitivity;
				// After scaling, the vector is clamped to length 1.
				if (!(acceleration.sqrMagnitude <= 1f))
				{
					acceleration.Normalize();
				}
			}
			if (capulting)
			{
				acceleration = new Vector3(0f, 0f, 0f);
			}
			// A low-pass filter with t = 12 × deltaTime, for example 0.24 at a 0.02 s step, which
			// smooths steps in the input.
			filter = Vector3.Lerp(filter, acceleration, 12 * Time.deltaTime);
			acceleration = filter;
			camRotation.y = -acceleration.x;
			camRotation.x = -acceleration.y;
			float maxBankAngle = 45f;
			float bankScale = 1 / maxBankAngle;
			float yawTorque = 0f;
			// Input is still filtered on the deck, but camRotation is cleared, so Update does not
			// turn the jet.
			if (onCarrierDeck)
			{
				camRotation = Vector2.zero;
			}
			// A bank between 0° and 45° yields a proportional yaw, for example 30° gives -30/45 ≈
			// -0.667. Banks from 315° to 360° yield the opposite sign.
			if (transform.localEulerAngles.z > 0f && !(transform.localEulerAngles.z > maxBankAngle))
			{
				yawTorque = 0f - transform.localEulerAngles.z * bankScale;
			}
			else if (!(transform.localEulerAngles.z < 360 - maxBankAngle) && !(transform.localEulerAngles.z >= 360f))
			{
				yawTorque = (360f - transform.localEulerAngles.z) * bankScale;
			}
			// A nonzero rudder replaces the bank term with rudder × 20 / 45, for example 0.5 gives
			// about 0.222; both branches compute the same value.
			if (rudder != 0f)
			{
				yawTorque = ((!jetconfig.helicopter) ? (rudder * 20 * bankScale) : (rudder * 20 * bankScale));
			}
			// Values within ±0.04 count as zero, and larger values are scaled by 10^6 before the
			// torque is applied.
			if (!(Mathf.Abs(yawTorque) <= 0.04f))
			{
				yawTorque *= 1000000;
			}
			else
			{
				yawTorque = 0f;
			}
			rigidbody.AddRelativeTorque(0f, yawTorque, 0f);
		}
		else
		{
			// A dead jet is frozen as kinematic, and it stays that way until the scene reloads.
			rigidbody.isKinematic = true;
		}
	}

	public virtual void Update()
	{
		if (MainScript.paused)
		{
			return;
		}
		// Flaps keep moving even on the catapult or during replay, because this runs before those
		// early returns.
		MoveFlaps();
		// On the catapult, a touch that begins on the launch button hides it and launches.
		foreach (Touch touch in Input.touches)
		{
			if (OnCatapult && !capulting && touch.phase == TouchPhase.Began && CarrierLaunchBtn.guiTexture.HitTest(touch.position))
			{
				CarrierLaunchBtn.guiTexture.enabled = false;
				CarrierLaunch();
			}
		}
		if (OnCatapult)
		{
			return;
		}
		if (playback)
		{
			return;
		}
		if (JetController.jetAlive)
		{
			// When the jet is more than 10000 units from the sea object on x or z, the sea is
			// moved under the jet. seaShader is the object Awake found by the name "sea".
			if (Mathf.Abs(transform.position.z - seaShader.transform.position.z) > 10000f || Mathf.Abs(transform.position.x - seaShader.transform.position.x) > 10000f)
			{
				float coordinate = transform.position.x;
				Vector3 position = seaShader.transform.position;
				position.x = coordinate;
				seaShader.transform.position = position;
				coordinate = transform.position.z;
				Vector3 position2 = seaShader.transform.position;
				position2.z = coordinate;
				seaShader.transform.position = position2;
			}
			// 45 degrees per second at full input. For example, camRotation.y = 0.5 at a 0.02 s
			// step gives 0.45° per frame.
			scaledCamRot = 45f * camRotation * Time.deltaTime;
			if (onGround)
			{
				// On the ground, pitch rotation is suppressed, and a negative acceleration.x arms
				// 2 s of takeoff lift.
				if (!(acceleration.x >= 0f))
				{
					takeOffLift = 2f;
				}
				scaledCamRot.y = 0f;
			}
			transform.Rotate(0f - scaledCamRot.y, 0f, 0f - scaledCamRot.x, Space.Self);
			// Trails emit only above speed 30 with a pitch input greater than 0.25 in size, and
			// only when trails are enabled and both emitters exist.
			if (JetController.speed > 30 && Mathf.Abs(camRotation.y) > 0.25f)
			{
				if (showWingTrails && RightWingTrail && LeftWingTrail)
				{
					RightWingTrail.emit = true;
					LeftWingTrail.emit = true;
				}
			}
			else if (showWingTrails && RightWingTrail && LeftWingTrail)
			{
				RightWingTrail.emit = false;
				LeftWingTrail.emit = false;
			}
			if (HSabilizerR != null && HSabilizerL)
			{
				int stabilizerAngle = 15;
				// Each input is clamped to ±0.9, scaled by 2.5 and 15°. The right stabilizer uses
				// y − x and the left uses x + y, so roll moves them in opposite directions. For
				// example, x = 0.4, y = 0 turns the right to 15° and the left to −15°.
				float deflection = 0f - (camRotation.x < 0f ? Mathf.Max(camRotation.x, -0.9f) : Mathf.Min(camRotation.x, 0.9f)) + ((camRotation.y < 0f) ? Mathf.Max(camRotation.y, -0.9f) : Mathf.Min(camRotation.y, 0.9f));
				deflection *= 2.5f;
				if (HSabilizerR.transform.localRotation != Quaternion.Euler(0f - deflection * stabilizerAngle, 0f, 0f))
				{
					HSabilizerR.transform.localRotation = Quaternion.Lerp(HSabilizerR.transform.localRotation, Quaternion.Euler(0f - deflection * stabilizerAngle, 0f, 0f), Time.deltaTime * 10);
				}
				deflection = ((camRotation.x < 0f) ? Mathf.Max(camRotation.x, -0.9f) : Mathf.Min(camRotation.x, 0.9f)) + ((camRotation.y < 0f) ? Mathf.Max(camRotation.y, -0.9f) : Mathf.Min(camRotation.y, 0.9f));
				deflection *= 2.5f;
				if (HSabilizerL.transform.localRotation != Quaternion.Euler(0f - deflection * stabilizerAngle, 0f, 0f))
				{
					HSabilizerL.transform.localRotation = Quaternion.Lerp(HSabilizerL.transform.localRotation, Quaternion.Euler(0f - deflection * stabilizerAngle, 0f, 0f), Time.deltaTime * 10);
				}
			}
		}
	}

	public static void HitWire()
	{
		// Clears the static jet_velocity that Awake set from the config's initial velocity.
		JetController.jet_velocity = 0;
	}

	public virtual void Main()
	{
	}
}
