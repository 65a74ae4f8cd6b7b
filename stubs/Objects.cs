// Engine stand-in: objects, components, behaviours, messages and coroutines as the scripts in
// src/ use them. Written for this project from its callers; the host side is in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object reads as null and as false.
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object && this == (Object)o; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, (Action<GameObject>)(g => { g.transform.position = position; g.transform.rotation = rotation; }));
        }

        static Object Instantiate(Object original, Action<GameObject> place)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            // The copy keeps the source's name unchanged here, while the engine names an
            // instantiated copy with "(Clone)" appended.
            GameObject copy = Cloner.Clone(source);
            if (place != null) place(copy);
            EngineHost.Join(copy);
            if (original is Component) return copy.GetComponent(original.GetType());
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj) EngineHost.QueueDestroy(obj);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.ActiveObjects())
            {
                Component c = go.GetComponent(type);
                if (c) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool inScene;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool joinScene)
        {
            this.name = name;
            Attach(new Transform());
            if (joinScene) EngineHost.Join(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        // Active per object: a child keeps its own flag when its parent is switched off.
        public bool active
        {
            get { return activeSelf; }
            set
            {
                if (activeSelf == value || destroyed) return;
                activeSelf = value;
                if (inScene) EngineHost.ActiveChanged(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            EngineHost.Added(c);
            return c;
        }

        public Component AddComponent(string className) { return AddComponent(ScriptType(className)); }

        internal static Type ScriptType(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        static bool Matches(Component c, string typeName)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
                if (t.Name == typeName) return true;
            return false;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && Matches(c, type)) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.SelfAndDescendants()) yield return g;
        }

        public Component GetComponentInChildren(Type type)
        {
            foreach (GameObject g in SelfAndDescendants())
            {
                if (!g.activeSelf) continue;
                Component c = g.GetComponent(type);
                if (c) return c;
            }
            return null;
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return SelfAndDescendants().Where(g => g.activeSelf).SelectMany(g => g.GetComponents(type)).ToArray();
        }

        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent) received |= t.gameObject.Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        // Calls the method, public or not, on every script of an active scene object; a method
        // that returns IEnumerator runs as a coroutine.
        internal bool Deliver(string methodName, object value)
        {
            if (!inScene || !activeSelf || destroyed) return false;
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = ScriptMethods.Find(mb.GetType(), methodName, value);
                if (m == null || mb.destroyed) continue;
                received = true;
                object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
                EngineHost.Call(mb, m, args);
            }
            return received;
        }

        public static GameObject Find(string name)
        {
            // Only an exact name match on an active object is tested; the engine also reads a name
            // containing '/' as a path through the hierarchy, which this stub does not.
            return EngineHost.ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined in the project gives null in this stub, unlike the engine,
            // which throws.
            return EngineHost.ActiveObjects().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, while the engine throws.
            return EngineHost.ActiveObjects().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool active { get { return go.active; } set { go.active = value; } }

        public GUIText guiText { get { return go.guiText; } }
        public GUITexture guiTexture { get { return go.guiTexture; } }
        public AudioSource audio { get { return go.audio; } }
        public Light light { get { return go.light; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Renderer renderer { get { return go.renderer; } }
        public Animation animation { get { return go.animation; } }
        public ConstantForce constantForce { get { return go.constantForce; } }
        public Camera camera { get { return go.camera; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }

        // The copy Instantiate makes of an engine component: its values, on the new object.
        internal virtual Component CopyTo(GameObject target)
        {
            Component c = (Component)MemberwiseClone();
            c.destroyed = false;
            return target.Attach(c);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                EngineHost.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = ScriptMethods.Find(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
            return StartCoroutine((IEnumerator)m.Invoke(this, args));
        }

        public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal double resumeAt;
        internal int yieldFrame;
        internal Coroutine waitingFor;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Finds a script's method by name, public or not, taking no argument or the one given.
    static class ScriptMethods
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo[] found;
            if (!cache.TryGetValue((type, name), out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
                cache[(type, name)] = found = list.ToArray();
            }
            MethodInfo best = null;
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                if (ps.Length == 0 && best == null) best = m;
            }
            return best;
        }
    }

    // Copies a game object with its children, components and serialized field values; references
    // into the copied hierarchy are pointed at the copies, as the engine does.
    static class Cloner
    {
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(MonoBehaviour, MonoBehaviour)> scripts = new List<(MonoBehaviour, MonoBehaviour)>();
            GameObject copy = CloneTree(source, null, map, scripts);
            foreach ((MonoBehaviour from, MonoBehaviour to) in scripts) CopyFields(from, to, map);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(MonoBehaviour, MonoBehaviour)> scripts)
        {
            GameObject g = new GameObject(source.name, false);
            g.tag = source.tag;
            g.activeSelf = source.activeSelf;
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            if (parent != null) g.transform.Link(parent);
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                Component made;
                if (c is MonoBehaviour)
                {
                    MonoBehaviour mb = (MonoBehaviour)g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                    mb.enabled = ((MonoBehaviour)c).enabled;
                    scripts.Add(((MonoBehaviour)c, mb));
                    made = mb;
                }
                else made = c.CopyTo(g);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, g.transform, map, scripts);
            return g;
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) return Serialized(t.GetElementType());
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) return mapped;
            return value;
        }

        static void CopyFields(MonoBehaviour from, MonoBehaviour to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly fields pass this test and are copied in this stub, while the engine
                    // does not serialize readonly fields and leaves them as the new script's
                    // constructor set them.
                    if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType)) continue;
                    object value = f.GetValue(from);
                    System.Array array = value as System.Array;
                    if (array != null)
                    {
                        System.Array copy = (System.Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                        value = copy;
                    }
                    // A [Serializable] class value is set on the copy as the same instance, so
                    // both scripts share it, while the engine gives the copy its own deserialized
                    // instance.
                    f.SetValue(to, Remap(value, map));
                }
            }
        }
    }
}
