using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game would: the scripts' static fields back at their
/// first values and the engine stand-in cleared.
/// </summary>
public abstract class GameTest
{
    static readonly List<(FieldInfo, object)> firstValues = typeof(MainScript).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsGenericType)
        .Select(f => (f, f.GetValue(null))).ToList();

    protected GameTest()
    {
        foreach ((FieldInfo field, object value) in firstValues) field.SetValue(null, value);
        EngineHost.Reset();
    }

    protected static FlightScene Flight(int level, string mission)
    {
        FlightScene scene = FlightScene.Build(level, mission);
        EngineHost.StartScene();
        return scene;
    }

    // A returning player's flight (the objective intro seen before), run for its first frame.
    protected static FlightScene ReturningFlight(int level, string mission, int aircraft = 0)
    {
        PlayerPrefs.SetInt("shownObjective", 1);
        PlayerPrefs.SetInt("selectedAircraftIndex", aircraft);
        FlightScene scene = Flight(level, mission);
        EngineHost.Frame();
        return scene;
    }

    protected static Vector2 Centre(GameObject element)
    {
        Rect r = ((GUIElement)element.GetComponent(typeof(GUIElement))).GetScreenRect();
        return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
    }

    // Frames with a single touch at the point, in the given phase.
    protected static void Hold(Vector2 point, TouchPhase phase = TouchPhase.Stationary, int frames = 1)
    {
        Input.touches = new[] { new Touch(point, phase) };
        EngineHost.Frames(frames);
    }

    // A touch that begins at the point, is held for a frame and ends.
    protected static void Tap(Vector2 point)
    {
        Hold(point, TouchPhase.Began);
        Hold(point, TouchPhase.Ended);
        Input.touches = new Touch[0];
    }

    protected static void Tap(GameObject element) { Tap(Centre(element)); }
}
