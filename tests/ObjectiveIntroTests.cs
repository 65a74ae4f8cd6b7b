/*
 * Runs the objective intros of the drone mission 4.5 and the destroyer mission 4.3 and checks the
 * handover. Each scene is built and started with the main camera and GUI buttons turned off, then
 * time runs until the intro has turned them back on. The checks then cover whether help opens,
 * which depends on the helpshow preference, and the pause state seen in MainScript.paused and
 * Time.timeScale. The destroyer test also checks that the ship's lights follow night and its wake
 * follows pause.
 */
using UnityEngine;
using Xunit;

public class ObjectiveIntroTests : GameTest
{
    // The drone mission's flight scene with its intro, controls and main camera off until the
    // intro hands over.
    static DroneObjective DroneIntro(int helpshow)
    {
        // A helpshow of 0 leads to the help being shown after the intro, and 1 leads to no help.
        PlayerPrefs.SetInt("helpshow", helpshow);
        FlightScene s = FlightScene.Build(1, "mission4.5");
        DroneObjective d = s.objectiveDrone.GetComponent<DroneObjective>();
        d.MainCamera.active = false;
        s.guiButtons.SetActiveRecursively(false);
        EngineHost.StartScene();
        // After 26 seconds the radio has played and the intro has handed over, as the asserts
        // show.
        EngineHost.Seconds(26);
        return d;
    }

    static bool HelpShown()
    {
        // Help counts as shown only when MenuHelp is enabled and the HelpText is visible.
        return GameObject.Find("Help").GetComponent<MenuHelp>().enabled && GameObject.Find("HelpText").guiText.enabled;
    }

    [Fact]
    public void TheDroneIntroPlaysTheRadioHandsOverAndStartsTheHelp()
    {
        DroneObjective d = DroneIntro(0);
        Assert.Equal(1, d.playTakeoffAudio.audio.playCount);
        Assert.True(d.MainCamera.active && d.guiButtons.active);
        Assert.True(MainScript.paused && HelpShown());
        // While the help is up, the game stays paused with a time scale of 0.
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HelpSeenBeforeIsNotShownAgain()
    {
        DroneObjective d = DroneIntro(1);
        Assert.True(d.MainCamera.active);
        Assert.False(MainScript.paused || HelpShown());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheDDGIntroHandsOverAndHelpsWhileTheShipFollowsPauseAndNight()
    {
        // Night is set before Build, so the ship's lights are on after one second.
        MainScript.day = false;
        FlightScene s = FlightScene.Build(1, "mission4.3");
        DDG ship = FlightScene.Add<DDG>(s.ddg);
        ship.wake = FlightScene.Obj("DDGWake", s.ddg);
        ship.lights = FlightScene.Obj("DDGLights", s.ddg);
        ship.lights.active = false;
        DDGObjective intro = s.objectiveHelpDDG.GetComponent<DDGObjective>();
        intro.MainCamera.active = false;
        s.guiButtons.SetActiveRecursively(false);
        EngineHost.StartScene();
        EngineHost.Seconds(1);
        Assert.True(ship.lights.active);
        Assert.False(ship.wake.active);

        EngineHost.Seconds(4);
        Assert.True(intro.MainCamera.active && s.guiButtons.active);
        Assert.True(MainScript.paused && HelpShown());
        Assert.Equal(0, Time.timeScale);
        Vector3 position = MainScript.Jet.transform.position;
        // Closing the help resumes time, the jet moves again, and the wake stays off. A second tap
        // on close leaves the game running.
        Tap(GameObject.Find("HelpClose"));
        Assert.False(MainScript.paused || HelpShown());
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(position, MainScript.Jet.transform.position);
        Assert.False(ship.wake.active);
        Tap(GameObject.Find("HelpClose"));
        Assert.False(MainScript.paused);
        Assert.Equal(1, Time.timeScale);

        // With day set, the first Pause keeps the wake off, and the second Pause brings it back.
        MainScript.day = true;
        s.main.Pause();
        EngineHost.Frame();
        Assert.False(ship.wake.active);
        s.main.Pause();
        EngineHost.Frame();
        Assert.True(ship.wake.active);
        Assert.Empty(EngineHost.Errors);
    }
}
