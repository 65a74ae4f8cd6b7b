/*
 * Fires AIM-9 missiles and gun rounds in a returning player's mission 4.1 flight, then checks what
 * each hit sets off. The three cases are the player's death and level reload, a wave's last enemy
 * winning the mission, and the drone telling the win controller how it was downed. Missile and
 * Drone place their objects relative to the player jet's transform, so positions follow wherever
 * the flight left the jet. Results are read from statics such as JetController.jetAlive and
 * BQMController.gunkilled, from PlayerPrefs mission keys and from EngineHost.LevelLoads.
 */
using UnityEngine;
using Xunit;

public class HitTests : GameTest
{
    // A fired AIM-9 at a point given in the player jet's frame, aimed at the target.
    internal static Aim9 Missile(FlightScene scene, Vector3 from, GameObject target)
    {
        // TransformPoint turns the jet-relative offset into a world point. For example, (0, 0,
        // 400) lies 400 units ahead along the jet's forward axis.
        Vector3 at = MainScript.Jet.transform.TransformPoint(from);
        weapon w = ((GameObject)Object.Instantiate(scene.aim9Prefab, at, Quaternion.identity)).GetComponent<weapon>();
        w.count = 1;
        w.Target(target);
        w.Fire();
        return w.GetComponent<Aim9>();
    }

    static GameObject Drone(Vector3 ahead)
    {
        // The 30-unit box gives the drone a collider that rounds and missiles can hit.
        GameObject drone = FlightScene.Obj("BQM", null, "Untagged", MainScript.Jet.transform.TransformPoint(ahead));
        FlightScene.Box(drone, new Vector3(30, 30, 30), false);
        FlightScene.Add<BQMController>(drone);
        return drone;
    }

    [Fact]
    public void AMissileReachingThePlayerLeavesTheJetDeadAndReloadsTheLevel()
    {
        FlightScene scene = ReturningFlight(1, "mission4.1");
        Aim9 missile = Missile(scene, new Vector3(0, 0, 400), GameObject.FindWithTag("player"));
        EngineHost.Seconds(1);
        // Destroyed objects compare false in Unity, so this asserts that the missile is gone.
        Assert.False(missile);
        Assert.False(JetController.jetAlive);
        // The reload falls between 4.8 and 5.1 seconds after launch: there are no loads at 1 + 3.8
        // seconds, and level 1 has loaded by 5.1 seconds.
        EngineHost.Seconds(3.8f);
        Assert.Empty(EngineHost.LevelLoads);
        EngineHost.Seconds(0.3f);
        Assert.Equal(new[] { 1 }, EngineHost.LevelLoads);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheLastEnemyOfAWaveDownedWinsTheMission()
    {
        FlightScene scene = ReturningFlight(1, "mission4.1");
        // The wave's spawn point sits 800 units ahead of the jet, and its manager is wired by hand
        // with the enemy prefab, a sound and the win GUI.
        GameObject wave = FlightScene.Obj("EnemyStart", null, "Untagged", MainScript.Jet.transform.TransformPoint(new Vector3(0, 0, 800)));
        FlankersEnemeyManager manager = FlightScene.Add<FlankersEnemeyManager>(wave);
        manager.enmeyFlankersPrefab = scene.enemyPrefab;
        manager.audiosrc = FlightScene.Sound(wave, "takeoff");
        manager.gameWonMsg = manager.WinGameMsg = scene.winGUI;
        manager.StartCoroutine(manager.InstantiateEnmeyJet(1));
        // The wait of 2.1 seconds lets the spawn coroutine place the enemy jet before it is looked
        // up by tag.
        EngineHost.Seconds(2.1f);
        GameObject enemy = GameObject.FindWithTag("enemy");
        Missile(scene, Vector3.zero, enemy);
        EngineHost.Seconds(2);
        Assert.False(enemy);
        Assert.Equal(1, PlayerPrefs.GetInt("mission4.1"));
        Assert.True(scene.winGUI.active);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheDroneDownedTellsTheWinControllerWhetherTheGunDidIt()
    {
        FlightScene scene = ReturningFlight(1, "mission4.1");
        GameObject control = FlightScene.Obj("DroneWin", null);
        FlightScene.Add<DroneMissionWinController>(control).WinGameMsg = scene.winGUI;
        // This drone sits 300 units ahead, slightly left and below. The taps on the weapon and
        // fire buttons down it before the asserts run, with no frames advanced between them.
        GameObject gunned = Drone(new Vector3(-3, -1, 300));
        Tap(scene.weaponBtn);
        Tap(scene.fireBtn);
        Assert.False(gunned);
        Assert.True(BQMController.gunkilled);
        Assert.True(scene.winGUI.active);
        Assert.Equal(1, PlayerPrefs.GetInt("mission4.1"));

        // The second drone is 200 units up and 600 ahead and is downed by a missile, so gunkilled
        // comes back false.
        GameObject drone = Drone(new Vector3(0, 200, 600));
        Missile(scene, Vector3.zero, drone);
        EngineHost.Seconds(2);
        Assert.False(drone);
        Assert.False(BQMController.gunkilled);
        Assert.Empty(EngineHost.Errors);
    }
}
