// Engine stand-in: the host's side. It keeps the scene, calls the script messages (Awake,
// OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate, OnDisable) and steps the
// rigidbodies. A host program builds a scene, calls StartScene, then runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static List<GameObject> scene = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> toDestroy = new List<Object>();
        static bool building = true;

        public const float FixedStep = 0.02f;

        // What the scripts threw; the engine logs these and goes on.
        public static readonly List<Exception> Errors = new List<Exception>();

        // Every level load that has taken place, in order.
        public static readonly List<int> LevelLoads = new List<int>();

        // Everything back to a fresh start: an empty scene being built, clocks, input, settings and
        // saved preferences cleared.
        public static void Reset()
        {
            ClearScene();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Application.Reset();
            Resources.Reset();
            QualitySettings.currentLevel = QualityLevel.Simple;
            RenderSettings.skybox = null;
            Screen.width = 960;
            Screen.height = 640;
            Errors.Clear();
            LevelLoads.Clear();
            Debug.Clear();
        }

        // Destroys the scene; objects made from now on are built into a new one.
        public static void ClearScene()
        {
            // Objects are only marked destroyed here, with no OnDisable or OnDestroy sent to their
            // scripts, while the engine sends both when a scene is unloaded.
            foreach (GameObject g in scene.ToArray()) Kill(g);
            scene.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            building = true;
        }

        // Takes an object and its children out of the scene, to serve as a prefab for Instantiate.
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (GameObject g in root.SelfAndDescendants())
            {
                g.inScene = false;
                scene.Remove(g);
            }
            return root;
        }

        // The scene is loaded: Awake and OnEnable for every script on an active object.
        public static void StartScene()
        {
            building = false;
            foreach (GameObject g in scene.ToArray()) if (g.activeSelf && !g.destroyed) Wake(g);
            FlushDestroyed();
        }

        public static void Frame() { Frame(FixedStep); }

        public static void Frame(float dt)
        {
            Time.frameCount++;
            Time.realtime += dt;
            double scaled = dt * Time.timeScale;
            Time.now += scaled;
            Time.delta = (float)scaled;
            foreach (MonoBehaviour mb in Live()) if (!mb.started) { mb.started = true; Invoke(mb, "Start"); }
            Time.fixedAccumulator += scaled;
            while (Time.fixedAccumulator >= FixedStep - 1e-7)
            {
                Time.fixedAccumulator -= FixedStep;
                Time.delta = FixedStep;
                foreach (MonoBehaviour mb in Live()) if (mb.started) Invoke(mb, "FixedUpdate");
                foreach (Rigidbody rb in ActiveObjects().SelectMany(g => g.GetComponents(typeof(Rigidbody))).Cast<Rigidbody>().ToArray())
                    rb.Step(FixedStep);
            }
            Time.delta = (float)scaled;
            foreach (MonoBehaviour mb in Live()) if (mb.started) Invoke(mb, "Update");
            foreach (Coroutine c in coroutines.ToArray()) if (Ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in Live()) if (mb.started) Invoke(mb, "LateUpdate");
            FlushDestroyed();
            if (Application.pendingLevel >= 0)
            {
                int level = Application.pendingLevel;
                Application.pendingLevel = -1;
                ClearScene();
                Application.loadedLevel = level;
                LevelLoads.Add(level);
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        // Runs frames of the fixed step until this much real time has passed.
        public static void Seconds(float seconds)
        {
            Frames((int)Math.Round(seconds / FixedStep));
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return scene.Where(g => g.activeSelf && !g.destroyed).ToArray();
        }

        static MonoBehaviour[] Live()
        {
            return scene.Where(g => g.activeSelf && !g.destroyed)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => mb.enabled && !mb.destroyed).ToArray();
        }

        static bool Alive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.go.inScene && mb.go.activeSelf && !mb.go.destroyed;
        }

        internal static void Join(GameObject root)
        {
            foreach (GameObject g in root.SelfAndDescendants())
            {
                if (g.inScene) continue;
                g.inScene = true;
                scene.Add(g);
            }
            if (!building) foreach (GameObject g in root.SelfAndDescendants().ToArray()) if (g.activeSelf) Wake(g);
        }

        static void Wake(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!Alive(mb)) continue;
                if (!mb.awoken) { mb.awoken = true; Invoke(mb, "Awake"); }
                Enable(mb);
            }
        }

        // OnEnable and OnDisable each come once per change of state.
        static void Enable(MonoBehaviour mb)
        {
            if (mb.enabled && !mb.live && Alive(mb)) { mb.live = true; Invoke(mb, "OnEnable"); }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.live) { mb.live = false; Invoke(mb, "OnDisable"); }
        }

        internal static void ActiveChanged(GameObject g)
        {
            if (building) return;
            if (g.activeSelf) { Wake(g); return; }
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
            {
                StopCoroutines(mb);
                Disable(mb);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || building || !mb.awoken || !Alive(mb)) return;
            if (mb.enabled) Enable(mb);
            else Disable(mb);
        }

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || building || !Alive(mb)) return;
            mb.awoken = true;
            Invoke(mb, "Awake");
            Enable(mb);
        }

        static void Invoke(MonoBehaviour mb, string message)
        {
            MethodInfo m = ScriptMethods.Find(mb.GetType(), message, null);
            if (m != null && m.GetParameters().Length == 0) Call(mb, m, new object[0]);
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
            }
        }

        static void Fail(Exception e)
        {
            Errors.Add(e);
            Debug.Log(e.GetType().Name + ": " + e.Message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!Alive(owner))
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            if (c.done) return false;
            if (!Alive(c.owner)) { c.done = true; return false; }
            if (Time.frameCount <= c.yieldFrame || Time.now < c.resumeAt - 1e-6) return false;
            return c.waitingFor == null || c.waitingFor.done;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Fail(e);
                more = false;
            }
            if (!more) { c.done = true; return; }
            c.yieldFrame = Time.frameCount;
            c.waitingFor = c.routine.Current as Coroutine;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = wait == null ? 0 : Time.now + wait.seconds;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void FlushDestroyed()
        {
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (obj.destroyed) continue;
                GameObject g = obj as GameObject;
                if (g != null)
                {
                    if (g.activeSelf && g.inScene) foreach (GameObject d in g.SelfAndDescendants().ToArray()) if (d.activeSelf) d.active = false;
                    g.transform.Link(null);
                    // No OnDestroy message reaches the scripts destroyed here, unlike the engine,
                    // which calls OnDestroy on each script it destroys.
                    foreach (GameObject d in g.SelfAndDescendants().ToArray()) Kill(d);
                }
                else
                {
                    Component c = (Component)obj;
                    if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) ((MonoBehaviour)c).enabled = false;
                    if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
                    c.go.components.Remove(c);
                    c.destroyed = true;
                }
            }
        }

        static void Kill(GameObject g)
        {
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
            }
            g.destroyed = true;
            scene.Remove(g);
        }
    }
}
