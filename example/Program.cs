using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads the flight scene of mission 4.1 (level 1, airborne start), flies it for a few
/// seconds with a tilt held, then, as the engine's physics would, delivers the hook's contact with
/// the third arrestor wire. Everything printed is what the game's scripts computed.
/// </summary>
public static class Program
{
    static string Text(string name)
    {
        GameObject g = GameObject.Find(name);
        return g ? ((TextMesh)g.GetComponent(typeof(TextMesh))).text : "-";
    }

    static string Heading()
    {
        return string.Join(" ", GameObject.FindGameObjectsWithTag("Untagged")
            .Where(g => g.name == "MajMarkerText").Select(g => "[" + ((TextMesh)g.GetComponent(typeof(TextMesh))).text + "]"));
    }

    public static void Main()
    {
        EngineHost.Reset();
        PlayerPrefs.SetInt("selectedAircraftIndex", 0);
        // A returning player: the objective intro was shown on an earlier run.
        PlayerPrefs.SetInt("shownObjective", 1);
        FlightScene scene = FlightScene.Build(1, "mission4.1");
        EngineHost.StartScene();
        Console.WriteLine("Mission " + MainScript.currentMission + ", level " + Application.loadedLevel);
        Console.WriteLine("Aircraft spawned: " + MainScript.Jet.name + " at " + MainScript.Jet.transform.position);

        // The device held tilted a little to one side.
        Input.acceleration = new Vector3(-0.2f, -0.3f, -0.9f);
        for (int second = 1; second <= 3; second++)
        {
            EngineHost.Seconds(1);
            Console.WriteLine("t=" + second + "s  speed " + Text("HUDSpeedText") + " kt, altitude " + Text("HUDAltText")
                + " ft, heading " + Heading() + ", roll " + MainScript.Jet.transform.eulerAngles.z.ToString("F1"));
        }

        Input.acceleration = Vector3.zero;
        Collider hook = (Collider)GameObject.Find("Hook").GetComponent(typeof(Collider));
        GameObject.Find("Arrestor3").SendMessage("OnTriggerEnter", hook, SendMessageOptions.DontRequireReceiver);
        EngineHost.Frames(5);
        Console.WriteLine("Hook caught wire " + JetController.wireTrapped + ": \"" + scene.winMsg.text + "\" \"" + scene.wireMsg.text + "\"");
        while (EngineHost.LevelLoads.Count == 0 && Time.time < 30) EngineHost.Frame();
        Console.WriteLine("The game moves to level " + Application.loadedLevel + " at t=" + Time.time.ToString("F1") + "s");
        if (EngineHost.Errors.Count > 0) Console.WriteLine("Script errors: " + EngineHost.Errors.Count + ", first: " + EngineHost.Errors[0]);
    }
}
