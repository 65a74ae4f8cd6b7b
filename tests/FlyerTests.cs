/*
 * Drives the keyboard Flyer plane through whole runs on a scene built by hand: a plane with a
 * Rigidbody, a Flyer and four trigger children, over a 2000 by 2000 ground box. Scene must run
 * first, because Touch and Crash read the ground field it sets. The tests steer the plane by
 * sending contact messages through SendMessage, filling the static Input button, axis and key
 * sets, and advancing EngineHost by frames or seconds. Between steps they read Flyer's statics,
 * speed and gameover, which GameTest restores before each test.
 */
using UnityEngine;
using Xunit;
using static FlightScene;

public class FlyerTests : GameTest
{
    GameObject plane, ground;

    // The keyboard flight scene: the plane with its ground trigger and sensors, over a ground box.
    void Scene()
    {
        ground = Obj("Ground", null);
        Box(ground, new Vector3(2000, 1, 2000), false);
        plane = Obj("Plane", null, "Untagged", new Vector3(0, 1.67f, 0));
        // Gravity is off, so any height change asserted below comes from the plane's scripts
        // rather than the Rigidbody.
        Add<Rigidbody>(plane).useGravity = false;
        Add<Flyer>(plane);
        Add<groundtrigger>(Obj("GroundTrigger", plane));
        Add<sensorfront>(Obj("SensorFront", plane));
        Add<sensorrear>(Obj("SensorRear", plane));
        Add<sensorfrontup>(Obj("SensorFrontUp", plane));
        EngineHost.StartScene();
    }

    /// <summary>
    /// Finds the part by name and sends it the trigger message with the ground's collider, as if
    /// that part had touched the ground.
    /// </summary>
    void Touch(string part, string message) { GameObject.Find(part).SendMessage(message, ground.GetComponent(typeof(Collider))); }

    /// <summary>
    /// The collision is sent to the plane itself, with the ground as the other collider.
    /// </summary>
    void Crash() { plane.SendMessage("OnCollisionEnter", new Collision((Collider)ground.GetComponent(typeof(Collider)))); }

    /// <summary>
    /// Clears the buttons so only this axis counts as held. Input.axes is not cleared, so an
    /// earlier axis keeps its value until it is cleared or set again.
    /// </summary>
    static void Hold(string axis, float value)
    {
        Input.buttons.Clear();
        Input.buttons.Add(axis);
        Input.axes[axis] = value;
    }

    [Fact]
    public void ThePlaneTakesOffTurnsCrashesRestartsAndQuits()
    {
        Scene();
        // Entering the ground trigger marks the plane as on the ground before Fire1 is held for
        // three seconds of takeoff.
        Touch("GroundTrigger", "OnTriggerEnter");
        Input.buttons.Add("Fire1");
        EngineHost.Seconds(3);
        Assert.Equal(720, Flyer.speed, 0);
        Assert.True(plane.transform.position.z > 50 && plane.transform.position.y > 1.67f);
        // Leaving the ground and letting go of Fire1 settles speed at exactly 700 one second
        // later.
        Touch("GroundTrigger", "OnTriggerExit");
        Input.buttons.Clear();
        EngineHost.Seconds(1);
        Assert.Equal(700, Flyer.speed);
        Hold("Vertical", -1);
        EngineHost.Seconds(0.25f);
        // Euler angles wrap into 0 to 360, so a nose-down pitch of -20 degrees reads as 340.
        Assert.InRange(plane.transform.eulerAngles.x, 330, 350);
        Hold("Horizontal", 1);
        EngineHost.Seconds(0.25f);
        Assert.InRange(plane.transform.eulerAngles.z, 330, 350);
        Input.buttons.Clear();
        Input.axes.Clear();
        // A crash sets gameover to 1. It becomes 2 on the next frame, and Enter then returns it to
        // 0 with the plane back at its start point.
        Crash();
        Assert.Equal(1, Flyer.gameover);
        Assert.Equal(7000000, plane.GetComponent<Flyer>().crashforce);
        EngineHost.Frame();
        Assert.Equal(2, Flyer.gameover);
        Input.keys.Add("enter");
        EngineHost.Frame();
        Assert.Equal(0, Flyer.gameover);
        Assert.Equal(new Vector3(0, 1.67f, 0), plane.transform.position);
        // A crash sent right after the restart leaves gameover at 0.
        Crash();
        Assert.Equal(0, Flyer.gameover);
        Input.keys.Add("f2");
        EngineHost.Frame();
        Assert.Equal(new[] { 0 }, EngineHost.LevelLoads);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BelowStallSpeedItSinksIgnoresPitchAndFollowsTheSensors()
    {
        Scene();
        plane.transform.position = new Vector3(0, 200, 0);
        // A speed of 500 is below the stall speed named in the test, so one second later the plane
        // has dropped more than 10 units and has ignored the pitch input.
        Flyer.speed = 500;
        Hold("Vertical", -1);
        EngineHost.Seconds(1);
        Assert.True(plane.transform.position.y < 190);
        Assert.Equal(0, plane.transform.eulerAngles.x);
        // With only the rear sensor touching, the pitch settles near 20 degrees.
        Touch("SensorRear", "OnTriggerEnter");
        EngineHost.Seconds(1);
        Assert.Equal(20, plane.transform.eulerAngles.x, 0);
    }

    [Fact]
    public void TheMapBordersWrapThePlaneAndCapItsHeight()
    {
        Scene();
        for (int i = 0; i < 4; i++)
        {
            // Loop trace: i = 0 puts x at 950 and expects 0, i = 1 puts x at -950 and expects 900,
            // and i = 2 and i = 3 do the same on z.
            float edge = i % 2 == 0 ? 950 : -950;
            plane.transform.position = i < 2 ? new Vector3(edge, 100, 5) : new Vector3(5, 100, edge);
            EngineHost.Frame();
            Assert.Equal(edge > 0 ? 0 : 900, i < 2 ? plane.transform.position.x : plane.transform.position.z);
        }
        // A height of 1200 is cut back to 1000 within one frame.
        plane.transform.position = new Vector3(0, 1200, 0);
        EngineHost.Frame();
        Assert.Equal(1000, plane.transform.position.y);
    }
}
