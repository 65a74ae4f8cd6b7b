/*
 * Checks the pause options, the help and the control menus that a flight's buttons open. The test
 * builds a mission 4.1 scene and adds labelled buttons for MenuControl, MenuControlBack,
 * MenuCalibrateSave and HelpBtn, each wired to the scene's menus, overlay, buttons and throttle.
 * It then taps through pause, help, save and the menu switches, checking pause state,
 * Time.timeScale and which groups are active.
 */
using UnityEngine;
using Xunit;

public class PauseMenuTests : GameTest
{
    /// <summary>
    /// Adds a label named after T at x = 600 and height y under the parent, and puts a T on it.
    /// </summary>
    static GameObject Text<T>(GameObject parent, float y) where T : Component
    {
        GameObject g = FlightScene.Label(typeof(T).Name, parent, typeof(T).Name, 600, y).gameObject;
        FlightScene.Add<T>(g);
        return g;
    }

    [Fact]
    public void TheOptionsPauseAndTheHelpAndMenusAnswerTheirButtons()
    {
        PlayerPrefs.SetInt("shownObjective", 1);
        FlightScene s = FlightScene.Build(1, "mission4.1");
        GameObject menu = FlightScene.Obj("OptionsMain", s.options);
        GameObject toControls = Text<MenuControl>(menu, 600), back = Text<MenuControlBack>(s.controls, 560);
        toControls.GetComponent<MenuControl>().MainMenu = back.GetComponent<MenuControlBack>().MainMenu = menu;
        toControls.GetComponent<MenuControl>().ControlMenu = back.GetComponent<MenuControlBack>().ControlMenu = s.controls;
        MenuCalibrateSave save = Text<MenuCalibrateSave>(s.calibrate, 520).GetComponent<MenuCalibrateSave>();
        save.Controls = s.controls;
        save.Calibrate = s.calibrate;
        HelpBtn help = Text<HelpBtn>(menu, 480).GetComponent<HelpBtn>();
        save.MainMenuOverlay = help.MainMenuOverlay = s.overlay;
        save.guiButtons = help.guiButtons = s.guiButtons;
        save.guiThrottle = help.guiThrottle = s.throttle;
        help.GUIHelp = s.help;
        GUITexture helpImage = FlightScene.Button("HelpImage", s.help, 0, 0, 100).guiTexture;
        helpImage.enabled = false;
        // The options start inactive, so only the pause button can bring them up.
        s.options.SetActiveRecursively(false);
        EngineHost.StartScene();

        Tap(s.pauseBtn);
        Assert.True(s.options.active && s.overlay.active);
        // Pausing shows the overlay with this pixel inset and hides the buttons and throttle.
        Assert.Equal(new Rect(-530, -370, 1060, 740), s.overlay.guiTexture.pixelInset);
        Assert.False(s.guiButtons.active || s.throttle.active);
        Assert.True(MainScript.paused);
        Assert.Equal(0, Time.timeScale);

        MenuHelp menuHelp = s.help.GetComponent<MenuHelp>();
        // Help from the pause menu shows the help image and keeps the game paused, but brings back
        // the buttons and throttle.
        Tap(help.gameObject);
        Assert.True(menuHelp.enabled && helpImage.enabled && MainScript.paused);
        Assert.True(s.guiButtons.active && s.throttle.active);
        helpImage.enabled = false;
        // A second help tap does not show the image again after it was hidden.
        Tap(help.gameObject);
        Assert.False(helpImage.enabled);
        Tap(GameObject.Find("HelpClose"));
        Assert.False(menuHelp.enabled || GameObject.Find("HelpText").guiText.enabled);
        Assert.False(MainScript.paused);
        Assert.Equal(1, Time.timeScale);

        Tap(s.pauseBtn);
        // Save resumes time and hides the overlay.
        Tap(save.gameObject);
        Assert.Equal(1, Time.timeScale);
        Assert.False(MainScript.paused || s.overlay.active);
        Assert.True(s.guiButtons.active && s.throttle.active);

        // Back shows the options menu, and the controls button switches to the controls menu.
        Tap(back);
        Assert.True(menu.active);
        Assert.False(s.controls.active);
        Tap(toControls);
        Assert.False(menu.active);
        Assert.True(s.controls.active);
        Assert.Empty(EngineHost.Errors);
    }
}
