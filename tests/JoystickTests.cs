/*
 * Checks the on-screen stick that steers the jet when tilt control is off. TouchFlight sets the
 * nottiltcontrol preference before the returning flight is built. Each test then holds touches at
 * pixel offsets from the stick's centre and reads Joystick.position and the jet's local rotation.
 */
using UnityEngine;
using Xunit;

public class JoystickTests : GameTest
{
    static FlightScene TouchFlight()
    {
        PlayerPrefs.SetInt("nottiltcontrol", 1);
        return ReturningFlight(1, "mission4.1");
    }

    [Fact]
    public void AHeldTouchOnTheStickPitchesAndBanksTheJet()
    {
        Vector2 centre = Centre(TouchFlight().joystick);
        // The offsets of 30 and 45 pixels read as 0.4 and 0.6, and both ratios fit a reach of 75
        // pixels from the centre.
        Hold(centre + new Vector2(30, 45), TouchPhase.Began, 1);
        Hold(centre + new Vector2(30, 45), TouchPhase.Stationary, 30);

        Assert.Equal(0.4f, Joystick.position.x, 3);
        Assert.Equal(0.6f, Joystick.position.y, 3);
        Vector3 turn = MainScript.Jet.transform.localEulerAngles;
        Assert.InRange(turn.x, 1, 90);
        // A roll angle between 270 and 359 is a negative bank after wrapping.
        Assert.InRange(turn.z, 270, 359);

        // Ending the touch returns the stick to zero.
        Hold(centre, TouchPhase.Ended, 1);
        Assert.Equal(Vector3.zero, (Vector3)Joystick.position);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheCentreTurnsNothingAStrayTouchIsIgnoredAndSidewaysAloneBanks()
    {
        Vector2 centre = Centre(TouchFlight().joystick);
        Hold(centre, TouchPhase.Began, 1);
        Hold(centre, TouchPhase.Stationary, 30);
        Assert.Equal(Quaternion.identity, MainScript.Jet.transform.localRotation);
        Hold(centre, TouchPhase.Ended, 1);

        // A touch that begins 200 pixels off-centre is ignored, even after it moves to within 20
        // pixels.
        Hold(centre + new Vector2(200, 0), TouchPhase.Began, 1);
        Hold(centre + new Vector2(20, 0), TouchPhase.Moved, 1);
        Assert.Equal(Vector3.zero, (Vector3)Joystick.position);
        Hold(centre, TouchPhase.Ended, 1);

        // A touch that begins 60 pixels right and moves to 200 pixels clamps at (1, 0), so a
        // sideways push alone banks the jet.
        Hold(centre + new Vector2(60, 0), TouchPhase.Began, 1);
        Hold(centre + new Vector2(200, 0), TouchPhase.Moved, 30);
        Assert.Equal(new Vector3(1, 0, 0), (Vector3)Joystick.position);
        Assert.InRange(MainScript.Jet.transform.localEulerAngles.z, 270, 359);
    }
}
