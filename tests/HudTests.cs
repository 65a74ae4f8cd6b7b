/*
 * Checks the HUD of a returning player's jet in mission 4.1 and 4.3 flights: the altitude, speed
 * and heading readouts, the enemy markers, and the glide-scope and carrier landing aids. Heading,
 * Enemy and Approach each change the jet or the scene, then run a frame so the HUD catches up. All
 * collects components from every Untagged object, so marker order follows the order of that tag
 * search.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// Sets the jet's yaw with no pitch or roll and runs one frame. It then returns the labels of
    /// the major heading ticks on the tape.
    /// </summary>
    static string[] Heading(float y)
    {
        MainScript.Jet.transform.rotation = Quaternion.Euler(0, y, 0);
        EngineHost.Frame();
        return All<TextMesh>().Where(t => t.name == "MajMarkerText").Select(t => t.text).ToArray();
    }

    static T[] All<T>() where T : Component
    {
        return GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    static GameObject Enemy(FlightScene scene, float ahead)
    {
        // The offset is along world z from the jet's position, not along the jet's own forward
        // axis.
        return (GameObject)Object.Instantiate(scene.enemyPrefab, MainScript.Jet.transform.position + new Vector3(0, 0, ahead), Quaternion.identity);
    }

    // The lit glide-scope light with the jet 1000 behind the carrier's target point and this high.
    static string Approach(FlightScene scene, float above, float behind = 1000)
    {
        // For example, above = 61 and behind = 1000 put the jet at (0, 72, -1110).
        MainScript.Jet.transform.position = new Vector3(0, 11 + above, -110 - behind);
        EngineHost.Frame();
        // Joins the names of the glide-scope children whose GUITexture is enabled, so an empty
        // string means nothing is lit.
        return string.Join(",", scene.glideScope.GetComponentsInChildren(typeof(GUITexture)).Where(t => ((GUITexture)t).enabled).Select(t => t.name));
    }

    [Fact]
    public void TheHudShowsAltitudeSpeedHeadingEnemyMarkersAndTheGlideScope()
    {
        FlightScene scene = ReturningFlight(1, "mission4.1", 0);
        EngineHost.Seconds(1);
        Assert.Equal("" + Mathf.Floor(JetController.height), GameObject.Find("HUDAltText").GetComponent<TextMesh>().text);
        // The readout is the floored product of the velocity magnitude and this factor, the same
        // formula the assert rebuilds.
        Assert.Equal("" + Mathf.Floor(MainScript.Jet.rigidbody.velocity.magnitude * 1.9438444924574f), GameObject.Find("HUDSpeedText").GetComponent<TextMesh>().text);
        // At a heading of 3, the ticks at 0 and 10 show as labels padded to three characters.
        Assert.Equal(new[] { "  0", " 10" }, Heading(3));

        GameObject[] enemies = { Enemy(scene, 1000), Enemy(scene, 2000) };
        // Scanning twice still leaves one marker per enemy, in the order the enemies were made.
        GameObject.Find("HUD").SendMessage("ScanEnmeyCreateMarkers");
        GameObject.Find("HUD").SendMessage("ScanEnmeyCreateMarkers");
        EngineHost.Frame();
        Assert.Equal(enemies.Select(e => e.transform), All<HUDEnemyMarker>().Select(m => m.target));

        // At 200 above the target point only GSAbove lights, at 61 GSCenter lights, and at 10
        // GSBelow lights, each with the background.
        Assert.Equal("GSAbove,GSBackground", Approach(scene, 200));
        Assert.Equal("GSCenter,GSBackground", Approach(scene, 61));
        Assert.Equal("GSBelow,GSBackground", Approach(scene, 10));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheHeadingTapeWrapsAtNorthAndKeepsExactTicks()
    {
        ReturningFlight(1, "mission4.1", 0);
        // At 355 the tape shows 350 and then 0, wrapping at north instead of showing 360.
        Assert.Equal(new[] { "350", "  0" }, Heading(355));
        Assert.Equal(new[] { " 90", "100", "110" }, Heading(100));
    }

    [Fact]
    public void EnemyMarkersShowTheLockHideBehindBlinkFourSecondsAndGoWithTheirTarget()
    {
        FlightScene scene = ReturningFlight(1, "mission4.1", 0);
        GameObject ahead = Enemy(scene, 1000), behind = Enemy(scene, -1000);
        // Making the ahead enemy the missile target gives its marker the locked texture.
        MainScript.Jet.GetComponent<JetController>().currentMissleTarget = ahead;
        GameObject.Find("HUD").SendMessage("ScanEnmeyCreateMarkers");
        EngineHost.Seconds(0.7f);
        HUDEnemyMarker[] markers = All<HUDEnemyMarker>();
        Assert.True(markers[0].guiTexture.texture.name == "locked" && markers[0].guiTexture.enabled);
        // The marker of the enemy 1000 units behind uses the unlocked texture and is hidden.
        Assert.True(markers[1].guiTexture.texture.name == "unlocked" && !markers[1].guiTexture.enabled);
        // The label blinks off at 0.7 seconds and on at 1.2 seconds, then stays off for 50 frames
        // after about 4.2 seconds.
        Assert.False(markers[0].etext.enabled);
        EngineHost.Seconds(0.5f);
        Assert.True(markers[0].etext.enabled);
        EngineHost.Seconds(3);
        for (int i = 0; i < 50; i++, EngineHost.Frame()) Assert.False(markers[0].etext.enabled);

        // Destroying a target removes its marker within two frames.
        Object.Destroy(behind);
        EngineHost.Frames(2);
        Assert.Equal(new[] { markers[0] }, All<HUDEnemyMarker>());
    }

    [Fact]
    public void TheLandingAidsFollowTheMissionGearAndSide()
    {
        FlightScene scene = ReturningFlight(1, "mission4.1", 0);
        Assert.Equal("Arrestor3", All<HUDCarrierMarker>()[0].target.name);
        // A behind value of -1000 puts the jet at z = 890, beyond the target point, and then
        // nothing lights.
        Assert.Equal("", Approach(scene, 61, -1000));
        // With the gear up, nothing lights even on the 61 glide path.
        JetController.gearDown = false;
        Assert.Equal("", Approach(scene, 61));

        EngineHost.Reset();
        ReturningFlight(1, "mission4.3", 0);
        // Mission 4.3 points the carrier marker at the destroyer's helipad instead of wire 3.
        Assert.Equal("DDGHeliPad", All<HUDCarrierMarker>()[0].target.name);
        EngineHost.Reset();
        // Aircraft 6 leaves the glide scope inactive.
        scene = ReturningFlight(1, "mission4.1", 6);
        Assert.False(scene.glideScope.active);
    }
}
