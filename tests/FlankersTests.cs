/*
 * Tests the mission5.1 Flankers wave. Mission builds the scene for three enemies with an enemy
 * start point carrying FlankersEnemeyManager, a trigger box carrying FlankerEnmeyTrigger, and the
 * FlankersReplay rig with its camera, an animated ReplaySu27, a ReplayAim9 whose shipmove starts
 * disabled and a flare source; it then sends the player's body into the trigger. The tests time
 * the jet spawns, the win once the jets are destroyed, the replay that ends by loading level 0,
 * and the objective panel.
 */
using UnityEngine;
using Xunit;
using static FlightScene;
using static LandingTests;

public class FlankersTests : GameTest
{
    FlightScene s;
    FlankersEnemeyManager manager;
    FlankersReplay replay;
    GameObject trigger;

    // Mission 5.1 with the wave trigger, the wave's manager and its replay, then the trigger hit.
    void Mission()
    {
        PlayerPrefs.SetInt("shownObjective", 1);
        // Set before Build; the tests expect exactly three jets in the wave.
        MainScript.numEnmey = 3;
        s = Build(1, "mission5.1");
        GameObject point = Obj("EnemyStartPoint", null, "Untagged", new Vector3(100, 500, 4000));
        manager = Add<FlankersEnemeyManager>(point);
        manager.enmeyFlankersPrefab = s.enemyPrefab;
        manager.audiosrc = Sound(point, "take off");
        manager.gameWonMsg = Obj("GameWon", null);
        manager.WinGameMsg = Obj("WinGame", null);
        trigger = Obj("EnemyTrigger", null);
        Box(trigger, new Vector3(1000, 1000, 10), true);
        Add<FlankerEnmeyTrigger>(trigger).enmeyStartPoint = point;
        GameObject g = manager.flankersReplay = Obj("FlankersReplay", null);
        replay = Add<FlankersReplay>(g);
        Sound(g, "alarm");
        replay.replayCamera = Add<Camera>(Obj("FlankersReplayCamera", g));
        replay.Explosion = s.explosionPrefab;
        replay.guiButtons = s.guiButtons;
        replay.GameWin = manager.gameWonMsg;
        replay.su27 = Obj("ReplaySu27", g);
        Add<Renderer>(replay.su27);
        Add<Animation>(replay.su27).AddClip(new AnimationClip(), "evade");
        replay.Aim9 = Obj("ReplayAim9", g);
        Add<shipmove>(replay.Aim9).enabled = false;
        replay.FlarePrefab = s.flarePrefab;
        replay.FlareSource = g.transform;
        // The replay rig and both win messages start inactive: the chained assignment sets both
        // messages false and passes false on to SetActiveRecursively.
        g.SetActiveRecursively(manager.gameWonMsg.active = manager.WinGameMsg.active = false);
        EngineHost.StartScene();
        trigger.SendMessage("OnTriggerEnter", Part("ColliderBody"));
    }

    static int Enemies() { return GameObject.FindGameObjectsWithTag("enemy").Length; }

    [Fact]
    public void TheTriggerSendsOneWaveOfJetsTwoSecondsApartFurtherOut()
    {
        Mission();
        EngineHost.Seconds(1);
        // A second entry into the trigger must not start another wave: the count stays three and
        // the take-off sound plays once.
        trigger.SendMessage("OnTriggerEnter", Part("ColliderBody"));
        // The first jet appears about five seconds after the trigger (none at 4.9, one at 5.1) and
        // the next two follow two seconds apart, so three by 9.1.
        EngineHost.Seconds(3.9f);
        Assert.Equal(0, Enemies());
        EngineHost.Seconds(0.2f);
        Assert.Equal(1, Enemies());
        EngineHost.Seconds(4);
        Assert.Equal(3, Enemies());
        // The start point is at (100, 500, 4000), so the third jet sits 14000 further out on x and
        // 12000 on z.
        Assert.Equal(new Vector3(14100, 500, 16000), manager.enmeyJets[2].transform.position);
        // Each jet has its own HUDEnemyMarker, found among the Untagged objects by name.
        Assert.Equal(3, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "HUDEnemyMarker").Length);
        EngineHost.Seconds(10);
        Assert.Equal(3, Enemies());
        Assert.Equal(1, manager.audiosrc.playCount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheLastJetDownWinsOnceThenTheReplayEndsInTheMenu()
    {
        Mission();
        EngineHost.Seconds(9.1f);
        // Two destroyed jets leave the win hidden; after four calls both win messages show and
        // mission5.1 is stored as 1.
        manager.JetDestoryed();
        manager.JetDestoryed();
        Assert.False(manager.gameWonMsg.active);
        manager.JetDestoryed();
        manager.JetDestoryed();
        Assert.True(manager.gameWonMsg.active && manager.WinGameMsg.active);
        Assert.Equal(1, PlayerPrefs.GetInt("mission5.1"));
        // Win sound by 0.5 seconds; jet, message and buttons hidden by 3.1; replay sound, evade
        // animation and a flare by 5.1; missile moving, Su27 hidden and explosion by 6.7; still no
        // level load until level 0 by 8.5.
        EngineHost.Seconds(0.5f);
        Assert.Equal(1, s.main.WinSound.playCount);
        EngineHost.Seconds(2.6f);
        Assert.False(MainScript.Jet.active || manager.gameWonMsg.active || s.guiButtons.active);
        EngineHost.Seconds(2);
        Assert.Equal(1, replay.audio.playCount);
        Assert.True(replay.su27.animation.IsPlaying("evade"));
        Assert.NotNull(GameObject.Find("Flare"));
        EngineHost.Seconds(1.6f);
        Assert.True(((Behaviour)replay.Aim9.GetComponent(typeof(shipmove))).enabled);
        Assert.False(replay.su27.renderer.enabled);
        Assert.NotNull(GameObject.Find("Explosion"));
        Assert.Empty(EngineHost.LevelLoads);
        EngineHost.Seconds(1.8f);
        Assert.Equal(new[] { 0 }, EngineHost.LevelLoads);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheObjectiveShowsThenHidesItself()
    {
        // At width 480 the smaller font is set on the first frame; the panel shows within 0.1
        // seconds and the whole object is inactive by 2.2 seconds.
        Screen.width = 480;
        GameObject g = Obj("FlankersObjective", null);
        FlankersObjective o = Add<FlankersObjective>(g);
        o.objText = Label("ObjectiveText", g, "Shoot down the Flankers", 0, 0);
        o.bg = Button("ObjectiveBG", g, 0, 0, 100).guiTexture;
        o.objText.enabled = o.bg.enabled = false;
        o.smallerFont = new Font();
        EngineHost.StartScene();
        EngineHost.Frame();
        Assert.Same(o.smallerFont, o.objText.font);
        EngineHost.Seconds(0.1f);
        Assert.True(o.bg.enabled && o.objText.enabled);
        EngineHost.Seconds(2.1f);
        Assert.False(g.active);
    }
}
