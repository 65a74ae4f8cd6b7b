/*
 * Tests the options menu's control settings end to end. Options builds a mission4.1 flight scene,
 * attaches the control-type, sensitivity and calibration items to the scene's controls and
 * calibrate pages, starts the scene and taps pause. The first test switches control type, cycles
 * sensitivity and then saves and resets a calibration pose, checking label texts, PlayerPrefs
 * values and the static JetController.calibrationMatrix. The second starts with touch control
 * already stored, checks that Back stores nothing and that the in-game calibrate button stores the
 * pose at once.
 */
using UnityEngine;
using Xunit;
using static FlightScene;

public class ControlSettingsTests : GameTest
{
    FlightScene scene;
    GameObject tiltImage;
    MenuChangeControl control;
    GUIText sensitivity;

    /// <summary>
    /// The name serves as both the object name and the label text, which is what lets Tap(string)
    /// find the item with GameObject.Find; T is added to the label's object and returned.
    /// </summary>
    static T Item<T>(string name, GameObject menu, float y) where T : MonoBehaviour
    {
        return Add<T>(Label(name, menu, name, 100, y).gameObject);
    }

    // The options menu with the control page and the calibration page, opened with the pause button.
    void Options()
    {
        // Marking the objective as shown keeps the objective help hidden at start
        // (FlightSceneStartTests checks this pref), so it cannot cover the menu.
        PlayerPrefs.SetInt("shownObjective", 1);
        scene = FlightScene.Build(1, "mission4.1");
        control = Item<MenuChangeControl>("ControlType", scene.controls, 100);
        control.moveJoystick = scene.joystick;
        control.CalbOption = Obj("CalibrateOption", scene.controls);
        // The tilt image is both the texture the control item swaps between TiltImg and TouchImg
        // (checked by texture name) and, through ImgBtnChnageControlType, a second button that
        // switches the type.
        control.Img = (tiltImage = Button("ControlImage", scene.controls, 200, 0, 50)).guiTexture;
        control.TiltImg = new Texture2D { name = "tilt" };
        control.TouchImg = new Texture2D { name = "touch" };
        Add<ImgBtnChnageControlType>(tiltImage);
        sensitivity = Item<ControlSensitivity>("Sensitivity", scene.controls, 150).guiText;
        MenuCalibrateSelect select = Item<MenuCalibrateSelect>("Calibrate", scene.controls, 200);
        select.Controls = scene.controls;
        select.Calibrate = scene.calibrate;
        MenuCalibrateSave save = Item<MenuCalibrateSave>("Save", scene.calibrate, 250);
        MenuCalibrateReset reset = Item<MenuCalibrateReset>("Reset", scene.calibrate, 300);
        MenuCailbrateBack back = Item<MenuCailbrateBack>("Back", scene.calibrate, 350);
        save.Controls = reset.Controls = back.Controls = scene.controls;
        save.Calibrate = reset.Calibrate = back.Calibrate = scene.calibrate;
        save.MainMenuOverlay = reset.MainMenuOverlay = scene.overlay;
        save.guiButtons = reset.guiButtons = scene.guiButtons;
        save.guiThrottle = reset.guiThrottle = scene.throttle;
        // The options tree is inactive before StartScene, so the pause tap below is what opens the
        // menu.
        scene.options.SetActiveRecursively(false);
        EngineHost.StartScene();
        Tap(scene.pauseBtn);
    }

    static void Tap(string name) { Tap(GameObject.Find(name)); }

    [Fact]
    public void ControlTypeSensitivityAndCalibrationAreSwitchedSavedAndApplied()
    {
        Options();
        Assert.Equal("Control: Tilt", control.guiText.text);
        // Switching to touch stores nottiltcontrol as 1, shows the joystick and hides the
        // calibrate option; tapping the image switches back and stores 0.
        Tap("ControlType");
        Assert.Equal(1, PlayerPrefs.GetInt("nottiltcontrol"));
        Assert.Equal("Control: Touch", control.guiText.text);
        Assert.True(scene.joystick.active);
        Assert.False(control.CalbOption.active);
        Assert.Equal("touch", tiltImage.guiTexture.texture.name);
        Tap(tiltImage);
        Assert.Equal(0, PlayerPrefs.GetInt("nottiltcontrol"));
        Assert.Equal("Control: Tilt", control.guiText.text);

        // Each tap moves the stored sensitivity on by one modulo 3 from 0, so the taps give 1
        // "high", 2 "low", then 0 "medium"; the names do not follow the numbers in order.
        string[] levels = { "high", "low", "medium" };
        for (int i = 0; i < 3; i++)
        {
            Tap(sensitivity.gameObject);
            Assert.Equal("Sensitivity:" + levels[i], sensitivity.text);
            Assert.Equal((i + 1) % 3, PlayerPrefs.GetInt("sensitivity"));
        }

        // Save stores the pose (y is checked) and builds a matrix that turns this pose into
        // straight down the negative z axis at the same length: the magnitude is sqrt(0.04 + 0.25
        // + 0.64), about 0.964, giving (0, 0, -0.964).
        Vector3 pose = new Vector3(0.2f, -0.5f, -0.8f);
        Input.acceleration = pose;
        Tap("Calibrate");
        Tap("Save");
        Assert.Equal(pose.y, PlayerPrefs.GetFloat("tiltycalibration"));
        Assert.Equal(new Vector3(0, 0, -pose.magnitude), JetController.calibrationMatrix.MultiplyVector(pose));
        // After Save the calibrate page is closed, the control page and game buttons are back, and
        // time runs at normal speed.
        Assert.True(scene.controls.active && !scene.calibrate.active && scene.guiButtons.active);
        Assert.Equal(1f, Time.timeScale);

        Tap(scene.pauseBtn);
        Tap("Calibrate");
        // Reset stores 0 and leaves the matrix mapping the pose onto itself.
        Tap("Reset");
        Assert.Equal(0f, PlayerPrefs.GetFloat("tiltycalibration"));
        Assert.Equal(pose, JetController.calibrationMatrix.MultiplyVector(pose));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TouchControlShowsAtOpeningBackSavesNothingAndTheInGameSaveAppliesAtOnce()
    {
        // Stored before Options, so the menu must open already showing touch.
        PlayerPrefs.SetInt("nottiltcontrol", 1);
        Options();
        Assert.Equal("Control: Touch", control.guiText.text);
        Assert.True(scene.joystick.active);
        Vector3 pose = new Vector3(0.2f, -0.5f, -0.8f);
        Input.acceleration = pose;
        Tap("Calibrate");
        Tap("Back");
        // Back writes no calibration key at all, not even zeros.
        Assert.False(PlayerPrefs.HasKey("tiltxcalibration"));
        Assert.True(scene.controls.active && !scene.calibrate.active);

        // A separate in-game button on the gui object saves without the calibrate page and applies
        // the matrix at once.
        GUIText inGame = Label("CalibrateNow", scene.gui, "Calibrate", 300, 100);
        Add<InGameCalibrateSave>(inGame.gameObject);
        Tap(inGame.gameObject);
        Assert.Equal(pose.z, PlayerPrefs.GetFloat("tiltzcalibration"));
        Assert.Equal(new Vector3(0, 0, -pose.magnitude), JetController.calibrationMatrix.MultiplyVector(pose));
    }
}
