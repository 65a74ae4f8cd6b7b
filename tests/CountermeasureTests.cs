/*
 * Tests missile warnings and flares in a mission4.1 flight. One test fires a missile at the player
 * and follows the warning text, countermeasure prompt and caution sound until the jet is hit; one
 * places an enemy 2000 units along the jet's up axis with an EnmeyCMS dispenser and counts its
 * flares over time; one taps the flare button to check how many flares a tap drops and when taps
 * are ignored. Flares are counted by tag, so each test tags its flare prefab before any spawn.
 */
using UnityEngine;
using Xunit;

public class CountermeasureTests : GameTest
{
    static int Flares() { return GameObject.FindGameObjectsWithTag("flare").Length; }

    [Fact]
    public void AMissileAimedAtThePlayerWarnsUntilItIsGone()
    {
        FlightScene scene = ReturningFlight(1, "mission4.1");
        AudioSource caution = scene.caution.GetComponent<MCaution>().audioSource;
        EngineHost.Frame();
        // No warning before a missile exists; it appears within 1.6 seconds of the launch.
        Assert.False(scene.incomingMissile.enabled);
        HitTests.Missile(scene, new Vector3(0, 0, 1500), GameObject.FindWithTag("player"));
        EngineHost.Seconds(1.6f);
        Assert.True(scene.incomingMissile.enabled);
        Assert.True(scene.incomingMissile.GetComponent<FlashingText>().enabled);
        Assert.True(scene.deployCountermeasures.enabled);
        Assert.True(caution.isPlaying);

        // Three seconds later the missile has hit: the jet is dead, both warnings are off and the
        // caution sound stopped after a single play.
        EngineHost.Seconds(3);
        Assert.False(JetController.jetAlive);
        Assert.False(scene.incomingMissile.enabled);
        Assert.False(scene.deployCountermeasures.enabled);
        Assert.False(caution.isPlaying);
        Assert.Equal(1, caution.playCount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AnEnemyDropsFlaresOnlyWhileAMissileAimedAtItIsClose()
    {
        FlightScene scene = ReturningFlight(1, "mission4.1");
        GameObject flare = FlightScene.Prefab("EnemyFlare");
        flare.tag = "flare";
        EnmeyCMS cms = FlightScene.Add<EnmeyCMS>(scene.enemyPrefab);
        cms.FlarePrefab = flare;
        cms.FlareSource = scene.enemyPrefab.transform;
        cms.MinFlareDistance = 2000;
        Vector3 at = MainScript.Jet.transform.TransformPoint(new Vector3(0, 2000, 0));
        AIEnemyJet enemy = ((GameObject)Object.Instantiate(scene.enemyPrefab, at, Quaternion.identity)).GetComponent<AIEnemyJet>();
        Aim9 near = HitTests.Missile(scene, new Vector3(2400, 2000, 0), enemy.gameObject);
        // One frame after launch the enemy already tracks this missile but drops no flare; the
        // first comes within 1.6 seconds and two more within the next second.
        EngineHost.Frame();
        Assert.True(enemy.AvoidingMissile);
        Assert.Same(near.transform, enemy.incomingMissile);
        Assert.Equal(0, Flares());
        EngineHost.Seconds(1.6f);
        Assert.Equal(1, Flares());
        EngineHost.Seconds(1);
        Assert.Equal(3, Flares());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AFlareTapDropsOneFlarePerSourceThenLocksOut()
    {
        FlightScene scene = ReturningFlight(1, "mission4.1");
        scene.flarePrefab.tag = "flare";
        // One tap gives two flares; a tap 0.2 seconds later gives none, a tap while paused gives
        // none, and a tap 0.8 seconds after the first drops two more.
        Tap(scene.flareBtn);
        EngineHost.Seconds(0.2f);
        Assert.Equal(2, Flares());
        Tap(scene.flareBtn);
        EngineHost.Seconds(0.2f);
        Assert.Equal(2, Flares());
        EngineHost.Seconds(0.4f);
        MainScript.paused = true;
        Tap(scene.flareBtn);
        MainScript.paused = false;
        Assert.Equal(2, Flares());
        Tap(scene.flareBtn);
        EngineHost.Seconds(0.2f);
        Assert.Equal(4, Flares());
        Assert.Empty(EngineHost.Errors);
    }
}
