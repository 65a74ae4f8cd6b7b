/*
 * Checks the main menu and the level buttons under touch and mouse input. MainMenuScene builds the
 * camera, five box items each carrying MainMenu, and the MenuCamera whose local x the tests read.
 * At turns an item's world position into a screen pixel, so taps land on the item's box. Level
 * loads are read from EngineHost.LevelLoads and quitting from Application.quitRequested.
 */
using UnityEngine;
using Xunit;
using static FlightScene;

public class MenuTests : GameTest
{
    // The main menu: a camera, the menu items each carrying MainMenu, the moving MenuCamera.
    static GameObject MainMenuScene()
    {
        // The MainCamera tag lets Camera.main find this camera for At.
        Add<Camera>(Obj("Main Camera", null, "MainCamera", Vector3.zero));
        string[] items = { "NewGame", "Help", "Back", "Fly", "Quit" };
        for (int i = 0; i < items.Length; i++)
        {
            // The items sit at x = -40, -20, 0, 20 and 40, 100 units in front of the camera, each
            // with a 10 by 10 box to be touched.
            GameObject item = Obj(items[i], null, "Untagged", new Vector3(-40 + 20 * i, 0, 100));
            Box(item, new Vector3(10, 10, 1), false);
            Add<MainMenu>(item);
        }
        GameObject menuCamera = Obj("MenuCamera", null);
        EngineHost.StartScene();
        // After one frame the menu camera rests at its start x of 3860, before the tests read it.
        EngineHost.Frame();
        return menuCamera;
    }

    static Vector2 At(string item)
    {
        // Viewport coordinates run from 0 to 1, so multiplying by the screen size gives pixels.
        Vector3 v = Camera.main.WorldToViewportPoint(GameObject.Find(item).transform.position);
        return new Vector2(v.x * Screen.width, v.y * Screen.height);
    }

    static void Touches(TouchPhase phase, params string[] items)
    {
        // Each named item gets one touch, and every touch is in the same phase.
        Input.touches = System.Array.ConvertAll(items, i => new Touch(At(i), phase));
        EngineHost.Frame();
    }

    [Fact]
    public void MenuItemsMoveTheCameraQuitAndLoadTheFlight()
    {
        // The jet is made before MainMenuScene calls StartScene, so its script starts with the
        // rest of the scene and turns 24 degrees in one second.
        Transform jet = Add<MainMenuRotateJet>(Obj("MenuJet", null)).transform;
        Transform cam = MainMenuScene().transform;
        Assert.Equal(3860f, cam.localPosition.x);
        float turned = jet.eulerAngles.y;
        EngineHost.Seconds(1);
        Assert.Equal(turned + 24, jet.eulerAngles.y, 2);

        Tap(At("NewGame"));
        Assert.Equal(8785.773f, cam.localPosition.x);
        Tap(At("Help"));
        // Help moves the camera 9575.825 to the left of wherever it is, here from 8785.773.
        Assert.Equal(8785.773f - 9575.825f, cam.localPosition.x, 2);
        Tap(At("Back"));
        Assert.Equal(3860f, cam.localPosition.x);
        Tap(At("Quit"));
        Assert.True(Application.quitRequested);
        Tap(At("Fly"));
        Assert.Equal(-971.8655f, cam.localPosition.x);
        Assert.Equal(new[] { 1 }, EngineHost.LevelLoads);
    }

    [Fact]
    public void AHeldTouchActsOnceAndTwoFingersOrAMissDoNothing()
    {
        Transform cam = MainMenuScene().transform;
        // A touch that begins and is then held for two frames acts only once.
        Touches(TouchPhase.Began, "Help");
        Touches(TouchPhase.Stationary, "Help");
        Touches(TouchPhase.Stationary, "Help");
        Assert.Equal(3860f - 9575.825f, cam.localPosition.x, 2);
        Touches(TouchPhase.Ended, "Help");
        // A fresh tap acts again, so the camera ends two Help steps from 3860.
        Tap(At("Help"));
        Assert.Equal(3860f - 2 * 9575.825f, cam.localPosition.x, 2);

        // Two fingers at once, or a tap at (5, 5) that misses every item, change nothing and load
        // no level.
        Touches(TouchPhase.Began, "NewGame", "Fly");
        Tap(new Vector2(5, 5));
        Assert.Equal(3860f - 2 * 9575.825f, cam.localPosition.x, 2);
        Assert.Empty(EngineHost.LevelLoads);
    }

    static GameObject LevelButton()
    {
        // The button is 100 pixels square at -50, -50, and its level number is 3.
        GameObject button = Button("Mission", null, -50, -50, 100);
        Add<GUIMenu>(button).levelnum = 3;
        EngineHost.StartScene();
        return button;
    }

    [Fact]
    public void LevelButtonsLoadTheirLevels()
    {
        // The tap loads level 3, then OptionMenu loads 0 and OptionRetry loads 1 when clicked.
        Tap(LevelButton());
        foreach (string name in new[] { "OptionMenu", "OptionRetry" })
        {
            GameObject option = Add<GameGui>(Obj(name, null)).gameObject;
            EngineHost.StartScene();
            option.SendMessage("OnMouseDown");
            EngineHost.Frame();
        }
        Assert.Equal(new[] { 3, 0, 1 }, EngineHost.LevelLoads);
    }

    [Fact]
    public void LevelButtonsIgnoreTouchesOutsideLaterFingersMovesAndOtherNames()
    {
        // A GameGui on an object with another name loads nothing when clicked.
        GameObject other = Add<GameGui>(Obj("Options", null)).gameObject;
        Vector2 inside = Centre(LevelButton()), outside = new Vector2(5, 5);
        Tap(outside);
        // A second finger inside, a touch that only moves, and a tap outside all leave the button
        // idle.
        Input.touches = new[] { new Touch(outside, TouchPhase.Began), new Touch(inside, TouchPhase.Began) };
        EngineHost.Frame();
        Input.touches = new[] { new Touch(inside, TouchPhase.Moved) };
        EngineHost.Frame();
        other.SendMessage("OnMouseDown");
        EngineHost.Frame();
        Assert.Empty(EngineHost.LevelLoads);
    }
}
