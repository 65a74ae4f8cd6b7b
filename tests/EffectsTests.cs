/*
 * Tests engine, camera and display effects. The first flies level 0 with engine pitch, engine
 * light and afterburner, a lagging camera and a moving carrier, then drives the throttle by touch
 * and pauses. The second builds the small-screen text fixes at widths 480 and 481. The third
 * samples a flashing light and a flashing text every 0.1 seconds into strings of 0s and 1s.
 */
using UnityEngine;
using Xunit;
using static FlightScene;

public class EffectsTests : GameTest
{
    [Fact]
    public void EngineAndCameraFollowThrustAndTiltShipsStopWhilePaused()
    {
        FlightScene s = LandingTests.Fly(0);
        GameObject engines = GameObject.Find("Engines"), rig = GameObject.Find("Camera");
        EngineSoundPitch pitch = Add<EngineSoundPitch>(engines);
        pitch.engineSource = Sound(engines, "engine");
        pitch.engineABSource = Sound(engines, "afterburner");
        JetEngine engine = Add<JetEngine>(engines);
        engine.engineLight = Add<Light>(engines);
        engine.enginePE = Add<ParticleEmitter>(Obj("Afterburner", engines));
        Add<LagCameraFollow>(rig);
        Add<shipmove>(s.cvn).direction = Vector3.forward;
        Input.acceleration = new Vector3(-0.2f, -0.3f, -0.9f);
        EngineHost.Seconds(3);

        // At the starting throttle the pitch is 1, the afterburner sound and particles are off and
        // the light is at 1.1.
        Assert.Equal(1, pitch.engineSource.pitch, 3);
        Assert.False(pitch.engineABSource.isPlaying || engine.enginePE.gameObject.active);
        Assert.Equal(1.1f, engine.engineLight.intensity);
        Assert.True(JetController.camRotation.y < -0.1f);
        // The rig's local x angle is the camera rotation times 8, wrapped into 0 to 360: a
        // camRotation.y of -0.2 gives 358.4, checked to whole degrees.
        Assert.Equal(360 + JetController.camRotation.y * 8, rig.transform.localEulerAngles.x, 0);
        Rect throttle = s.throttle.guiTexture.GetScreenRect();
        // A touch that begins on the throttle and moves above its top gives full thrust: pitch
        // 1.85 with the afterburner on; back at half height the afterburner goes off but the light
        // stays above idle.
        Hold(new Vector2(throttle.x + 1, throttle.y + 1), TouchPhase.Began);
        Input.touches = new[] { new Touch(new Vector2(throttle.x + 1, throttle.y + throttle.height + 10), TouchPhase.Moved) };
        EngineHost.Seconds(1);
        Assert.Equal(1.85f, pitch.engineSource.pitch, 3);
        Assert.True(pitch.engineABSource.isPlaying && engine.enginePE.gameObject.active);
        Hold(new Vector2(throttle.x + 1, throttle.y + throttle.height / 2), TouchPhase.Moved);
        Assert.False(pitch.engineABSource.isPlaying || engine.enginePE.gameObject.active);
        Assert.True(engine.engineLight.intensity > 1.1f);

        // The carrier has moved about 20 units forward by now; after Pause2 a further second must
        // not move it at all.
        float z = s.cvn.transform.position.z;
        Assert.InRange(z, 19, 21);
        s.main.Pause2();
        EngineHost.Seconds(1);
        Assert.Equal(z, s.cvn.transform.position.z);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OnlyScreensUpTo480PixelsMoveOrRefontTheTexts()
    {
        foreach (int width in new[] { 480, 481 })
        {
            // Each width starts from a reset engine so objects from the previous pass cannot be
            // found.
            EngineHost.Reset();
            Screen.width = width;
            MenuFixSmallRes fix = Add<MenuFixSmallRes>(Obj("Menu", null));
            GUIText[] b = new GUIText[5];
            for (int i = 0; i < 5; i++) b[i] = Label("Item", null, "", 0, 100);
            fix.b1 = b[0]; fix.b2 = b[1]; fix.b3 = b[2]; fix.b4 = b[3]; fix.b5 = b[4];
            GUIText fire = Label("Fire", null, "", 10, 10), throttle = Label("Throttle", null, "", 10, 10);
            Add<FireBtnCorrectText>(fire.gameObject).arialSmall = new Font();
            Add<throttleTextCorrect>(throttle.gameObject);
            EngineHost.StartScene();
            EngineHost.Frame();
            bool small = width == 480;
            // At 480 the five items are moved to y 70, 85, 100, 115 and 130; at 481 they keep 100,
            // the fire text gets no font and the throttle text keeps (10, 10).
            for (int i = 0; i < 5; i++) Assert.Equal(small ? 70 + 15 * i : 100, b[i].pixelOffset.y);
            Assert.Equal(small, fire.font != null);
            Assert.Equal(small ? new Vector2(4, -60) : new Vector2(10, 10), throttle.pixelOffset);
        }
    }

    [Fact]
    public void LightsAndTextsFlashOnTheirTimings()
    {
        GameObject g = Obj("Beacon", null);
        Light light = Add<Light>(g);
        FlashingLight flash = Add<FlashingLight>(g);
        // Light: off for startDelay (ten samples), then on for onTime (two) and off for delay
        // (six), repeating every 0.8 seconds; the text starts on and switches every 0.3 seconds
        // (three samples each way).
        flash.startDelay = 1;
        flash.onTime = 0.2f;
        flash.delay = 0.6f;
        GUIText text = Label("Warning", null, "WARNING", 0, 0);
        FlashingText ft = Add<FlashingText>(text.gameObject);
        ft.target = text;
        ft.flashRate = 0.3f;
        EngineHost.StartScene();
        string lights = "", texts = "";
        for (int i = 0; i < 20; i++)
        {
            EngineHost.Seconds(0.1f);
            lights += light.enabled ? "1" : "0";
            texts += text.enabled ? "1" : "0";
        }
        Assert.Equal("00000000001100000011", lights);
        Assert.Equal("11100011100011100011", texts);
    }
}
