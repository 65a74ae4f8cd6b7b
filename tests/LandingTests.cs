/*
 * Lands a jet on the carrier's wires or a helicopter on the destroyer's pad, and plays back the
 * recorded flight. Each test sends trigger messages from a named part's collider to a named
 * target, advances time, and then reads JetController and HeliPadWin statics, the win texts, the
 * win sound's play count and EngineHost.LevelLoads. Pairs of waits bracket each timed event, so a
 * load or win is pinned between the two times.
 */
using UnityEngine;
using Xunit;
using static FlightScene;

public class LandingTests : GameTest
{
    // A returning player (no intro) in a jet, mission 4.1, or a helicopter, mission 4.4.
    internal static FlightScene Fly(int aircraft)
    {
        // Aircraft below 6 fly the jet mission 4.1, and 6 or above fly the helicopter mission 4.4.
        return ReturningFlight(1, aircraft < 6 ? "mission4.1" : "mission4.4", aircraft);
    }

    internal static Collider Part(string name) { return (Collider)GameObject.Find(name).GetComponent(typeof(Collider)); }

    static void Enter(string target, string part, string message = "OnTriggerEnter")
    {
        // Sends the message to the target object with the part's collider, as if the part had
        // touched that target.
        GameObject.Find(target).SendMessage(message, Part(part));
    }

    [Fact]
    public void TheHookOnWireThreeLandsPerfectlyThenTheMenuLoads()
    {
        FlightScene s = Fly(0);
        MainScript.Jet.transform.position = new Vector3(0, 13, -84);
        Enter("Arrestor3", "Hook");
        EngineHost.Frame();
        // Catching wire 3 records it in wireTrapped and makes the carrier the jet's parent.
        Assert.Equal(3, JetController.wireTrapped);
        Assert.Same(s.cvn.transform, MainScript.Jet.transform.parent);
        Assert.Equal("Perfect landing !", s.winMsg.text);
        Assert.Equal("Hit 3rd wire", s.wireMsg.text);
        Assert.True(s.winGUI.active && s.main.AwardGraphic.enabled);
        // The win sound has played once by 3.1 seconds, and the jet is kinematic by then.
        EngineHost.Seconds(3.1f);
        Assert.Equal(1, s.main.WinSound.playCount);
        Assert.True(MainScript.Jet.rigidbody.isKinematic);
        // The menu loads between 4.9 and 5.1 seconds after the catch.
        EngineHost.Seconds(1.8f);
        Assert.Empty(EngineHost.LevelLoads);
        EngineHost.Seconds(0.2f);
        Assert.Equal(new[] { 0 }, EngineHost.LevelLoads);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheReplayRetracesJetAndCarrierThenLoadsTheMenu()
    {
        FlightScene s = Fly(0);
        // Moving the carrier makes the replay's return of the carrier to its start position
        // checkable.
        Add<shipmove>(s.cvn).direction = Vector3.forward;
        Vector3 start = MainScript.Jet.transform.position, cvnStart = s.cvn.transform.position;
        EngineHost.Seconds(2);
        Vector3 end = MainScript.Jet.transform.position;
        // The playback flag is set before StartReplay is called.
        JetController.playback = true;
        s.main.StartReplay();
        EngineHost.Frame();
        Assert.True(s.replayCamera.gameObject.active);
        Assert.True(Vector3.Distance(MainScript.Jet.transform.position, start) < 5);
        Assert.True(Vector3.Distance(s.cvn.transform.position, cvnStart) < 1);
        // The replay ends near the jet's end point after about 1.92 seconds, and the menu loads
        // within the next 0.2 seconds.
        EngineHost.Seconds(1.92f);
        Assert.True(Vector3.Distance(MainScript.Jet.transform.position, end) < 5);
        Assert.Empty(EngineHost.LevelLoads);
        EngineHost.Seconds(0.2f);
        Assert.Equal(new[] { 0 }, EngineHost.LevelLoads);
        Assert.Empty(EngineHost.Errors);

        // After the ring has wrapped, the replay runs over its last 2048 steps.
        EngineHost.Reset();
        s = Fly(0);
        // Each second moves the jet 100 units further along z, for i from 0 to 44. The replay
        // starts near z = 400 (i = 4), so the oldest four seconds have dropped out of the
        // recording.
        for (int i = 0; i < 45; i++)
        {
            MainScript.Jet.transform.position = new Vector3(0, 300, i * 100);
            EngineHost.Seconds(1);
        }
        JetController.playback = true;
        s.main.StartReplay();
        EngineHost.Frame();
        Assert.True(Vector3.Distance(MainScript.Jet.transform.position, new Vector3(0, 300, 400)) < 10);
        // The playback lasts just over 41 seconds, about the 45 recorded seconds minus the four
        // that dropped out.
        EngineHost.Seconds(40.9f);
        Assert.Empty(EngineHost.LevelLoads);
        EngineHost.Seconds(0.2f);
        Assert.Equal(new[] { 0 }, EngineHost.LevelLoads);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OnlyTheHookCatchesAWireTheFirstIsAGoodLanding()
    {
        FlightScene s = Fly(0);
        // A wire ignores the body collider, and wireTrapped stays at -1.
        Enter("Arrestor1", "ColliderBody");
        EngineHost.Frame();
        Assert.Equal(-1, JetController.wireTrapped);
        // The hook on wire 1 gives a good landing, without the award graphic or the win sound.
        Enter("Arrestor1", "Hook");
        EngineHost.Seconds(3);
        Assert.Equal("Good landing !", s.winMsg.text);
        Assert.Equal("Hit 1st wire", s.wireMsg.text);
        Assert.False(s.main.AwardGraphic.enabled);
        Assert.Equal(0, s.main.WinSound.playCount);
    }

    [Fact]
    public void TheLSOCallsOneBolterWithoutAWireThenReloads()
    {
        FlightScene s = Fly(0);
        // The LSO ignores the hook. Two body contacts play its call only once and show the
        // wires-missed message, and level 1 reloads by 4.1 seconds.
        Enter("LSO", "Hook");
        Enter("LSO", "ColliderBody");
        Enter("LSO", "ColliderBody");
        Assert.True(s.main.wiresMissed.gameObject.active);
        Assert.Equal(1, GameObject.Find("LSO").audio.playCount);
        EngineHost.Seconds(4.1f);
        Assert.Equal(new[] { 1 }, EngineHost.LevelLoads);

        foreach (int aircraft in new[] { 0, 6 })
        {
            EngineHost.Reset();
            Fly(aircraft);
            // After a wire catch in the jet, or in the helicopter, a body contact with the LSO
            // plays nothing.
            if (aircraft == 0) Enter("Arrestor2", "Hook");
            Enter("LSO", "ColliderBody");
            Assert.Equal(0, GameObject.Find("LSO").audio.playCount);
        }
    }

    [Fact]
    public void AWheelOnThePadForThreeSecondsWinsOnceThenTheMenuLoads()
    {
        FlightScene s = Fly(6);
        Enter("DDGHeliPad", "FrontWheel");
        // The win lands between 2.9 and 3.1 seconds of wheel contact and sets the mission 4.4 key.
        EngineHost.Seconds(2.9f);
        Assert.False(HeliPadWin.gameWon);
        EngineHost.Seconds(0.2f);
        Assert.True(HeliPadWin.gameWon);
        Assert.Equal(1, PlayerPrefs.GetInt("mission4.4"));
        // A second wheel entry after the win does not play the win sound again.
        Enter("DDGHeliPad", "FrontWheel");
        // The menu loads between 7.9 and 8.2 seconds after the first contact.
        EngineHost.Seconds(4.8f);
        Assert.Equal(1, s.main.WinSound.playCount);
        Assert.Empty(EngineHost.LevelLoads);
        EngineHost.Seconds(0.3f);
        Assert.Equal(new[] { 0 }, EngineHost.LevelLoads);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LeavingThePadOrCrashingFirstDoesNotWin()
    {
        Fly(6);
        Enter("DDGHeliPad", "FrontWheel");
        EngineHost.Seconds(1);
        // Leaving the pad after one second and staying off for 2.5 seconds gives no win.
        Enter("DDGHeliPad", "FrontWheel", "OnTriggerExit");
        EngineHost.Seconds(2.5f);
        Enter("DDGHeliPad", "FrontWheel");
        // A crash with the body into the sea, then 3.5 seconds on the pad, still gives no win.
        MainScript.Jet.SendMessage("OnCollisionEnter", new Collision(Part("sea"), new ContactPoint(Part("ColliderBody"), Part("sea"))));
        EngineHost.Seconds(3.5f);
        Assert.False(HeliPadWin.gameWon);
        Assert.Equal(0, PlayerPrefs.GetInt("mission4.4"));
    }
}
