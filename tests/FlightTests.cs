/*
 * Tests flight handling on level 1 (mission4.1) and level 2 (mission4.2) in a returning flight:
 * tilt steering, speed and height readouts, the sea following the jet, sensitivity and
 * calibration, a quality drop on slow frames, the catapult launch, the throttle touch area and the
 * gear button. Tilt is one fixed accelerometer reading used both as held input and, in Turn, as a
 * saved calibration. Turn resets the engine on each call so every measurement starts from a fresh
 * jet.
 */
using UnityEngine;
using Xunit;

public class FlightTests : GameTest
{
    /// <summary>
    /// Held as input it turns the jet; saved as the calibration it must cancel the turn.
    /// </summary>
    static readonly Vector3 Tilt = new Vector3(-0.3f, -0.2f, -0.3f);

    static FlightScene Fly(int level, int aircraft = 0)
    {
        // Any level other than 1 gives mission4.2; the aircraft index is passed through.
        return ReturningFlight(level, level == 1 ? "mission4.1" : "mission4.2", aircraft);
    }

    // How far the jet's up axis has turned with the tilt held for half a second.
    static float Turn(int sensitivity, Vector3 calibration)
    {
        EngineHost.Reset();
        PlayerPrefs.SetInt("sensitivity", sensitivity);
        PlayerPrefs.SetFloat("tiltxcalibration", calibration.x);
        PlayerPrefs.SetFloat("tiltycalibration", calibration.y);
        PlayerPrefs.SetFloat("tiltzcalibration", calibration.z);
        Fly(1);
        Input.acceleration = Tilt;
        EngineHost.Seconds(0.5f);
        return Vector3.Angle(Vector3.up, MainScript.Jet.transform.up);
    }

    [Fact]
    public void AHeldTiltTurnsTheJetAndSpeedAndHeightFollowTheRigidbody()
    {
        Fly(1);
        Transform jet = MainScript.Jet.transform;
        Input.acceleration = Tilt;
        EngineHost.Seconds(1);
        // After a second of tilt the pitch is between 5 and 90 degrees and the roll between 270
        // and 355, that is 5 to 90 degrees the negative way once wrapped.
        Assert.InRange(jet.eulerAngles.x, 5, 90);
        Assert.InRange(jet.eulerAngles.z, 270, 355);

        MainScript.Jet.rigidbody.velocity = new Vector3(0, 0, 100);
        jet.position = new Vector3(0, 500, 0);
        EngineHost.Frame();
        // Speed is the velocity's length; height is 500 metres in feet plus 21: 500 times 3.28084
        // plus 21 is about 1661.42.
        Assert.Equal(100f, JetController.speed, 3);
        Assert.Equal(500 * 3.28084f + 21, JetController.height, 2);

        // The sea follows the jet out past a band and back again.
        Transform sea = GameObject.Find("Sea").transform;
        foreach (float z in new[] { -20000f, 0f })
        {
            jet.localPosition = new Vector3(0, 500, z);
            EngineHost.Frame();
            // The sea's local z must be within 10 of the jet's z at each spot.
            Assert.Equal(z, sea.localPosition.z, 10f);
        }
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SensitivityScalesTheTurnAndTheSavedCalibrationIsTheLevelPose()
    {
        // Sensitivity 1 must turn more than one and a half times as far as 2 in the same half
        // second; calibrated on Tilt itself the jet turns under 0.1 degree.
        float high = Turn(1, Vector3.zero), low = Turn(2, Vector3.zero);
        Assert.True(high > low * 1.5f, high + " vs " + low);
        Assert.True(Turn(1, Tilt) < 0.1f);
    }

    [Fact]
    public void SlowFramesLowerTheQualityOneStepAndFastFramesKeepIt()
    {
        foreach (float frame in new[] { 0.1f, 0.02f })
        {
            EngineHost.Reset();
            Fly(1);
            // About 55 frames of 0.1 seconds or 275 of 0.02 seconds; only the slow run drops from
            // Simple to Fast.
            for (float t = 0; t < 5.5f; t += frame) EngineHost.Frame(frame);
            Assert.Equal(frame > 0.05f ? QualityLevel.Fast : QualityLevel.Simple, QualitySettings.currentLevel);
        }
    }

    [Fact]
    public void TheCatapultPushesTheJetAlongTheDeckThenRaisesGearAndFlaps()
    {
        FlightScene scene = Fly(2);
        GameObject launch = GameObject.Find("LaunchBtn");
        Transform jet = MainScript.Jet.transform;
        float z = jet.position.z;
        Input.acceleration = Tilt;
        // A tap 100 pixels left of the button and a tap while paused between the two Pause calls
        // must leave the jet in place and the button shown.
        Tap(Centre(launch) - new Vector2(100, 0));
        scene.main.Pause();
        Tap(launch);
        scene.main.Pause();
        EngineHost.Seconds(1);
        Assert.Equal(z, jet.position.z);
        Assert.True(launch.guiTexture.enabled);
        Tap(launch);
        Assert.False(launch.guiTexture.enabled);
        // After the real tap the jet stays on the catapult for 1.78 seconds, moved 72 along z with
        // no rotation, and is released within the next 0.1; gear rises between 2.88 and 3.08
        // seconds, flaps go from -30 to 0 a second later.
        EngineHost.Seconds(1.78f);
        Assert.True(JetController.OnCatapult);
        Assert.Equal(z + 72, jet.position.z, 1);
        Assert.Equal(Quaternion.identity, jet.rotation);
        EngineHost.Seconds(0.1f);
        Assert.False(JetController.OnCatapult);
        EngineHost.Seconds(1);
        Assert.True(JetController.gearDown);
        EngineHost.Seconds(0.2f);
        Assert.False(JetController.gearDown);
        Assert.Equal(-30f, JetController.flapAngle);
        EngineHost.Seconds(1);
        Assert.Equal(0f, JetController.flapAngle);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheThrottleSetsThrustFromTheTouchHeightAndTheLeverFollows()
    {
        FlightScene scene = Fly(1);
        Rect throttle = scene.throttle.guiTexture.GetScreenRect();
        float lever = scene.throttleLever.guiTexture.GetScreenRect().y;
        Vector2 top = new Vector2(throttle.x + throttle.width / 2, throttle.y + throttle.height * 0.9f);
        // The first touch begins one width to the right of the throttle, so holding it inside at
        // 90 per cent height leaves thrust at 0.15 and the lever unmoved.
        Hold(top + new Vector2(throttle.width, 0), TouchPhase.Began);
        Hold(top);
        Assert.Equal(0.15f, JetController.deltaThrust);
        Assert.Equal(lever, scene.throttleLever.guiTexture.GetScreenRect().y);

        // A touch beginning inside at 90 per cent height gives 0.85 to 0.95 thrust and raises the
        // lever within the throttle; dragged to the bottom edge, thrust falls below 0.15 and the
        // lever sits at the bottom.
        Hold(top, TouchPhase.Began);
        Assert.InRange(JetController.deltaThrust, 0.85f, 0.95f);
        Rect raised = scene.throttleLever.guiTexture.GetScreenRect();
        Assert.True(raised.y > lever && raised.y + raised.height <= throttle.y + throttle.height);
        Hold(new Vector2(top.x, throttle.y + 1));
        Assert.True(JetController.deltaThrust < 0.15f);
        Assert.Equal(throttle.y, scene.throttleLever.guiTexture.GetScreenRect().y);
    }

    [Fact]
    public void TheGearButtonRaisesThenLowersGearFlapsAndHook()
    {
        FlightScene scene = Fly(1);
        Animation hook = GameObject.Find("Hook").animation, gear = GameObject.Find("landingGear").animation;
        // The tap puts the flaps at 0 at once; the hook starts up by 0.3 seconds and the gear by
        // 0.5, both playing forward.
        Tap(scene.gearBtn);
        Assert.Equal(0f, JetController.flapAngle);
        Assert.False(hook.IsPlaying("HookUp"));
        EngineHost.Seconds(0.3f);
        Assert.True(hook.IsPlaying("HookUp") && hook["HookUp"].speed == 1);
        Assert.True(JetController.gearDown);
        EngineHost.Seconds(0.2f);
        Assert.False(JetController.gearDown);
        Assert.True(gear.IsPlaying("GearUp") && gear["GearUp"].speed == 1);

        // The second tap lowers everything by 0.5 seconds: gear down, flaps -30, both animations
        // running backward at speed -1.
        Tap(scene.gearBtn);
        EngineHost.Seconds(0.5f);
        Assert.True(JetController.gearDown);
        Assert.Equal(-30f, JetController.flapAngle);
        Assert.True(hook["HookUp"].speed == -1 && gear["GearUp"].speed == -1);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheGearButtonDoesNothingWhilePausedAndIsHiddenForAHelicopter()
    {
        // Aircraft index 6 hides the gear button.
        Assert.False(Fly(1, 6).gearBtn.active);
        EngineHost.Reset();
        FlightScene scene = Fly(1);
        // While paused the tap is ignored, so gear stays down and flaps stay at -30 as at start.
        scene.main.Pause2();
        Tap(scene.gearBtn);
        EngineHost.Seconds(1);
        Assert.True(JetController.gearDown);
        Assert.Equal(-30f, JetController.flapAngle);
    }
}
