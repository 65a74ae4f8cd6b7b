/*
 * Checks that the main camera's OrbitCamera takes over after a win. A hook on wire 3 starts it at
 * once, and a wheel on the helipad starts it after three seconds. Each frame the camera keeps a
 * fixed distance from the jet and faces it.
 */
using UnityEngine;
using Xunit;

public class OrbitCameraTests : GameTest
{
    [Fact]
    public void AfterADeckLandingTheCameraCirclesTheJet()
    {
        // Setting shownObjective to 1 skips the objective intro, and Flight starts the scene
        // without running a frame.
        PlayerPrefs.SetInt("shownObjective", 1);
        Flight(1, "mission4.1");
        EngineHost.Seconds(1);
        Collider hook = (Collider)GameObject.Find("Hook").GetComponent(typeof(Collider));
        // DontRequireReceiver keeps the send from raising an error if no script on the target
        // handles it.
        GameObject.Find("Arrestor3").SendMessage("OnTriggerEnter", hook, SendMessageOptions.DontRequireReceiver);
        EngineHost.Frame();

        Transform cam = Camera.main.transform, jet = MainScript.Jet.transform;
        Assert.True(((OrbitCamera)cam.GetComponent(typeof(OrbitCamera))).enabled);
        Vector3 offset = cam.position - jet.position;
        // On each frame the offset changes while its length stays the same to two places, and the
        // camera looks at the jet within 0.1 degrees.
        for (int i = 0; i < 3; i++)
        {
            EngineHost.Frame();
            Vector3 next = cam.position - jet.position;
            Assert.NotEqual(offset, next);
            Assert.Equal(offset.magnitude, next.magnitude, 2);
            Assert.InRange(Vector3.Angle(-next, cam.forward), 0, 0.1f);
            offset = next;
        }
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AHelipadWinAlsoStartsTheOrbit()
    {
        PlayerPrefs.SetInt("shownObjective", 1);
        Flight(1, "mission4.3");
        OrbitCamera orbit = (OrbitCamera)Camera.main.GetComponent(typeof(OrbitCamera));
        Collider wheel = (Collider)GameObject.Find("FrontWheel").GetComponent(typeof(Collider));
        GameObject.Find("DDGHeliPad").SendMessage("OnTriggerEnter", wheel, SendMessageOptions.DontRequireReceiver);
        // The orbit is still off right after the wheel touches, and it is on by 3.1 seconds.
        Assert.False(orbit.enabled);
        EngineHost.Seconds(3.1f);
        Assert.True(orbit.enabled);
        Vector3 offset = orbit.transform.position - MainScript.Jet.transform.position;
        Assert.InRange(Vector3.Angle(-offset, orbit.transform.forward), 0, 0.1f);
        Assert.Empty(EngineHost.Errors);
    }
}
