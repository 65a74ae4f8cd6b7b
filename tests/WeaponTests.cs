/*
 * Drives a flight scene by tapping the weapon and fire buttons and stepping frames, then checks
 * weapon selection, gun rounds, missile lock and release, and the move to the next group once a
 * group runs out. Jet and First reach the jet controller's weapon groups, where group 0 holds the
 * gun and group 1 the missiles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Xunit;

public class WeaponTests : GameTest
{
    static JetController Jet() { return (JetController)MainScript.Jet.GetComponent(typeof(JetController)); }

    static T First<T>(int group) where T : Component
    {
        // Takes the first object of the group's array, so the group must not be empty.
        return ((GameObject)((Array)Jet().weapons[group])[0]).GetComponent<T>();
    }

    [Fact]
    public void TheWeaponButtonSelectsAndFireSpendsTheGunOrReleasesAMissileAtTheLock()
    {
        FlightScene scene = Flight(1, "mission4.1");
        Tap(scene.weaponBtn);
        Assert.Equal("Gun", scene.weaponTitle.text);
        weapon gun = First<weapon>(0);
        Tap(scene.fireBtn);
        Assert.Equal(519, gun.count);

        Tap(scene.weaponBtn);
        Assert.Equal("6 x AIM-9", scene.weaponTitle.text);
        GameObject hud = GameObject.Find("HUDMissle");
        // The enemy is placed relative to the HUD missile marker so a lock can form during the
        // frames stepped below.
        GameObject enemy = (GameObject)Object.Instantiate(scene.enemyPrefab, hud.transform.position + new Vector3(0, -100, 20), Quaternion.identity);
        // A flash texture is supplied so the later non-null texture check has something to find.
        scene.fireBtn.GetComponent<FireBtnFlash>().lncRedBtn = new Texture2D();
        Renderer locked = GameObject.Find("HUDLockedText").renderer;
        HashSet<bool> blink = new HashSet<bool>();
        // Collecting each frame's state shows blinking: two distinct values mean the locked text
        // switched on and off.
        for (int i = 0; i < 55; i++) { EngineHost.Frame(); blink.Add(locked.enabled); }
        Assert.True(hud.GetComponent<HUDWeaponMarkerDetector>().audioTone.isPlaying);
        Assert.Equal(2, blink.Count);
        Assert.NotNull(scene.fireBtn.guiTexture.texture);
        Assert.Same(enemy, Jet().currentMissleTarget);

        Aim9 missile = First<Aim9>(1);
        Tap(scene.fireBtn);
        Assert.True(missile.fired);
        Assert.Same(enemy.transform, missile.target);
        Assert.Null(missile.transform.parent);
        Assert.Equal("5 x AIM-9", scene.weaponTitle.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheLastRoundOrMissileOfAGroupMovesOnToTheNextGroup()
    {
        FlightScene scene = Flight(1, "mission4.1");
        MainScript.paused = true;
        Tap(scene.weaponBtn);
        MainScript.paused = false;
        // The tap made while paused selected nothing, so no group is current.
        Assert.Equal(-1, Jet().GetCurrentWeaponGroup());
        Tap(scene.weaponBtn);
        // One round left means the next shot empties the gun and selects the missiles.
        First<weapon>(0).count = 1;
        Tap(scene.fireBtn);
        Assert.Equal("6 x AIM-9", scene.weaponTitle.text);
        Assert.True(GameObject.Find("HUDMissle").renderer.enabled);

        EngineHost.Reset();
        scene = Flight(1, "mission4.1");
        Tap(scene.weaponBtn);
        Tap(scene.weaponBtn);
        // Six shots spend every AIM-9, so selection wraps back to the gun.
        for (int i = 0; i < 6; i++) Tap(scene.fireBtn);
        Assert.Equal("Gun", scene.weaponTitle.text);
        Assert.False(GameObject.Find("HUDMissle").renderer.enabled);
        // With the missiles already spent, emptying the gun leaves no armed group, so its HUD
        // marker goes off.
        First<weapon>(0).count = 1;
        Tap(scene.fireBtn);
        Assert.False(GameObject.Find("HUDGun").renderer.enabled);

        // A weapon with nothing left does not fire.
        weapon spent = ((GameObject)Object.Instantiate(scene.aim9Prefab)).GetComponent<weapon>();
        spent.Fire();
        Assert.False(spent.GetComponent<Aim9>().fired);
        Assert.Empty(EngineHost.Errors);
    }
}
