/*
 * Checks the start of a flight scene: which aircraft spawns from selectedAircraftIndex and where
 * it is parented, what JetController.weapons holds, and how the nottiltcontrol and shownObjective
 * prefs set the joystick and the objective help. Weapons are UnityScript Arrays per group, with
 * the gun in group 0 and missiles counted in group 1.
 */
using UnityEngine;
using UnityScript.Lang;
using Xunit;

public class FlightSceneStartTests : GameTest
{
    /// <summary>
    /// A group that is null counts as zero, so an unloaded group and an empty one read the same.
    /// </summary>
    static int Count(JetController jc, int group)
    {
        Array weapons = (Array)jc.weapons[group];
        return weapons == null ? 0 : weapons.length;
    }

    [Fact]
    public void TheChosenAircraftSpawnsAtTheStartPointArmedOnLevelOne()
    {
        // Index 2 spawns the JSF; on level 1 it is parented to the start point at its position,
        // off the catapult, with a 520-round gun under m0 and six weapons in group 1.
        PlayerPrefs.SetInt("selectedAircraftIndex", 2);
        FlightScene scene = Flight(1, "mission4.1");

        Assert.Equal("JSF", MainScript.Jet.name);
        Assert.Same(scene.startPoint.transform, MainScript.Jet.transform.parent);
        Assert.Equal(scene.startPoint.transform.position, MainScript.Jet.transform.position);
        Assert.False(JetController.OnCatapult);
        JetController jc = (JetController)MainScript.Jet.GetComponent(typeof(JetController));
        weapon gun = (weapon)((GameObject)((Array)jc.weapons[0])[0]).GetComponent(typeof(weapon));
        Assert.Equal(520, gun.count);
        Assert.Equal("m0", gun.transform.parent.name);
        Assert.Equal(6, Count(jc, 1));
    }

    [Fact]
    public void LevelTwoPutsTheAircraftOnTheCarrierCatapult()
    {
        // Index 1 spawns the Tomcat; level 2 parents it to the carrier on the catapult with the
        // launch button enabled.
        PlayerPrefs.SetInt("selectedAircraftIndex", 1);
        FlightScene scene = Flight(2, "mission4.2");

        Assert.Equal("Tomcat", MainScript.Jet.name);
        Assert.Same(scene.cvn.transform, MainScript.Jet.transform.parent);
        Assert.True(JetController.OnCatapult);
        Assert.True(scene.main.launchButton.enabled);
    }

    [Fact]
    public void AGunsOnlyMissionLoadsNoMissiles()
    {
        // Guns only keeps the single gun in group 0 and leaves group 1 empty or null.
        MainScript.gunsOnlyMission = true;
        Flight(1, "mission5.1");

        JetController jc = (JetController)MainScript.Jet.GetComponent(typeof(JetController));
        Assert.Equal(1, Count(jc, 0));
        Assert.Equal(0, Count(jc, 1));
    }

    [Fact]
    public void TheJoystickAndTheObjectiveFollowThePrefs()
    {
        PlayerPrefs.SetInt("nottiltcontrol", 1);
        FlightScene scene = Flight(1, "mission4.1");
        Assert.True(scene.joystick.active);
        // On a first run the objective help shows and the pref is stored as 1; preset to 1 on a
        // second run, both objective helps stay hidden.
        Assert.True(scene.objectiveHelp.active);
        Assert.Equal(1, PlayerPrefs.GetInt("shownObjective"));

        EngineHost.Reset();
        PlayerPrefs.SetInt("shownObjective", 1);
        scene = Flight(1, "mission4.3");
        Assert.False(scene.joystick.active);
        Assert.False(scene.objectiveHelp.active);
        Assert.False(scene.objectiveHelpDDG.active);
    }
}
