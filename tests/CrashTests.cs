/*
 * Drives the jet's collision handling by sending OnCollisionEnter and OnCollisionStay messages
 * with collisions built from named parts, then checks the crash effects, the reload timing, wheel
 * contact with the carrier deck and the separate low-altitude alert. Hit builds a collision with
 * the other part and one contact that pairs the jet's part with it. Alarm places a
 * FlightCrashAlarm object on the z axis to see which alarms sound on a crash.
 */
using UnityEngine;
using Xunit;
using static FlightScene;
using static LandingTests;

public class CrashTests : GameTest
{
    static void Hit(string part, string other)
    {
        MainScript.Jet.SendMessage("OnCollisionEnter", new Collision(Part(other), new ContactPoint(Part(part), Part(other))));
    }

    static AudioSource Alarm(float z)
    {
        // Tagged "flightalarm" and placed at the given z; the returned source is the one the alarm
        // behaviour plays.
        GameObject g = Obj("Alarm", null, "flightalarm", new Vector3(0, 0, z));
        return Add<FlightCrashAlarm>(g).alarm = Sound(g, "alarm");
    }

    [Fact]
    public void ASeaCrashExplodesHidesTheJetSoundsNearAlarmsThenReloads()
    {
        FlightScene s = Fly(0);
        // Only the alarm at z -3000 must play on the crash; the one at z 0 stays silent.
        AudioSource near = Alarm(-3000), far = Alarm(0);
        EngineHost.Frame();
        Hit("ColliderBody", "sea");
        EngineHost.Frame();
        Assert.False(JetController.jetAlive);
        Assert.NotNull(GameObject.Find("Explosion"));
        Assert.Equal(1, near.playCount);
        Assert.Equal(0, far.playCount);
        Assert.Null(GameObject.Find("JetLights"));
        Assert.False(GameObject.Find("HUDGun").renderer.enabled);
        Assert.False(s.gui.active);
        // The loading text is shown by 3.1 seconds after the crash, and level 1 is loaded within
        // the following second, exactly once.
        EngineHost.Seconds(3.1f);
        Assert.True(s.guiLoading.guiText.enabled);
        Assert.Empty(EngineHost.LevelLoads);
        EngineHost.Seconds(1);
        Assert.Equal(new[] { 1 }, EngineHost.LevelLoads);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WheelsOnDeckScreechAndHoldTheGroundTheBodyCrashes()
    {
        Fly(0);
        MainScript.Jet.transform.position = new Vector3(0, 13, 0);
        // Front wheel contact with the ship at height 13 plays the tire screech without a crash;
        // the next frame sets onGround and a wheel friction of 0.95, and raising the jet to 300
        // clears onGround.
        Hit("FrontWheel", "ship");
        MainScript.Jet.SendMessage("OnCollisionStay", new Collision(Part("ship"), new ContactPoint(Part("FrontWheel"), Part("ship"))));
        Assert.True(JetController.jetAlive);
        Assert.Equal("tire screech", MainScript.Jet.audio.clip.name);
        EngineHost.Frame();
        Assert.True(JetController.onGround);
        Assert.Equal(0.95f, JetController.wheelFriction);
        MainScript.Jet.transform.position = new Vector3(0, 300, 0);
        EngineHost.Frame();
        Assert.False(JetController.onGround);
        // A single body contact here does not kill the jet; ten seconds on, a collision with two
        // body contacts does, and plays the carrier crash clip exactly once more.
        Hit("ColliderBody", "ship");
        Assert.True(JetController.jetAlive);
        EngineHost.Seconds(10);
        int plays = MainScript.Jet.audio.playCount;
        ContactPoint body = new ContactPoint(Part("ColliderBody"), Part("ship"));
        MainScript.Jet.SendMessage("OnCollisionEnter", new Collision(Part("ship"), body, body));
        Assert.False(JetController.jetAlive);
        Assert.Equal("cvn crash", MainScript.Jet.audio.clip.name);
        Assert.Equal(plays + 1, MainScript.Jet.audio.playCount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheLowAltitudeAlertSoundsEveryTwoSecondsWhileAlive()
    {
        // At height 14 with the jet level no alert plays; pitched to 45 degrees on x it plays
        // three times in five seconds, which the title puts at one every two seconds.
        GameObject jet = Obj("Jet", null, "mainJet", new Vector3(0, 14, 0));
        AudioSource sound = Add<GroundProxAlert>(jet).audioSrc = Sound(jet, "pull up");
        EngineHost.StartScene();
        EngineHost.Seconds(1);
        Assert.Equal(0, sound.playCount);
        jet.transform.eulerAngles = new Vector3(45, 0, 0);
        EngineHost.Seconds(5);
        Assert.Equal(3, sound.playCount);
        // While the jet is dead the alert stays silent; alive again, at height 11 and only 10
        // degrees, it plays on the very next frame.
        JetController.jetAlive = false;
        EngineHost.Seconds(3);
        Assert.Equal(3, sound.playCount);
        JetController.jetAlive = true;
        jet.transform.eulerAngles = new Vector3(10, 0, 0);
        jet.transform.position = new Vector3(0, 11, 0);
        EngineHost.Frame();
        Assert.Equal(4, sound.playCount);
    }
}
