// Engine stand-in: clocks, input, screen, saved preferences, levels and settings. The host sets
// the input and screen fields; the scripts read them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// This is static state that the host writes and the scripts read. Time, Input, Application and
    /// Resources each have an internal Reset that restores their start values.
    /// </summary>
    public static class Time
    {
        internal static double now, realtime, fixedAccumulator;
        internal static float delta;

        public static float timeScale = 1;
        public static int frameCount;
        public static float deltaTime { get { return delta; } }
        public static float time { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)realtime; } }

        internal static void Reset()
        {
            now = realtime = fixedAccumulator = 0;
            delta = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { fingerId = 0; this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        // Held keys, held buttons and axis values, set by the host.
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount { get { return touches.Length; } }
        /// <summary>
        /// An unknown key, button or axis name gives false or zero here, whereas Unity throws an
        /// ArgumentException.
        /// </summary>
        public static bool GetKey(string name) { return keys.Contains(name); }
        public static bool GetButton(string name) { return buttons.Contains(name); }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

        internal static void Reset()
        {
            touches = new Touch[0];
            acceleration = Vector3.zero;
            keys.Clear();
            buttons.Clear();
            axes.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class iPhoneKeyboard
    {
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown = true;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are held only in memory and are lost when the process ends, unlike Unity, which
        /// saves them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static int loadedLevel;
        // The level asked for this frame; it is loaded when the frame ends.
        public static int pendingLevel = -1;
        public static bool quitRequested;

        public static void LoadLevel(int index) { pendingLevel = index; }
        public static void Quit() { quitRequested = true; }

        internal static void Reset()
        {
            pendingLevel = -1;
            quitRequested = false;
        }
    }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Simple;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static int unloadCalls;

        // The host registers what Load may hand out.
        public static void Register(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path) { Object a; return assets.TryGetValue(path, out a) ? a : null; }
        /// <summary>
        /// This only counts the calls and frees nothing, unlike Unity, which unloads the unused
        /// assets.
        /// </summary>
        public static void UnloadUnusedAssets() { unloadCalls++; }

        internal static void Reset()
        {
            assets.Clear();
            unloadCalls = 0;
        }
    }

    public static class Debug
    {
        // The last lines logged; echoed to the console when Echo is set.
        public static readonly List<string> Lines = new List<string>();
        public static bool Echo;

        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            if (Lines.Count >= 2000) Lines.RemoveRange(0, 1000);
            Lines.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        internal static void Clear() { Lines.Clear(); }
    }
}
