// Engine stand-in: the built-in components and assets that src/ uses: GUI elements, text, lights,
// cameras, sound, animation and particles. Nothing is drawn or heard; each keeps the state the
// scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Material : Object { }
    public class Font : Object { }

    [Serializable]
    public class GUIStyle { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class GUIElement : Behaviour
    {
        // The element's screen rectangle, in pixels from the bottom left.
        public virtual Rect GetScreenRect() { return new Rect(); }

        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }

        protected Vector2 Anchor()
        {
            Vector3 p = transform.position;
            return new Vector2(p.x * Screen.width, p.y * Screen.height);
        }
    }

    // Placed at transform.position as a fraction of the screen, plus pixelInset.
    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;

        public override Rect GetScreenRect()
        {
            Vector2 a = Anchor();
            return new Rect(a.x + pixelInset.x, a.y + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    // Anchored at its upper left corner at transform.position plus pixelOffset; a character is
    // taken as half the font size wide.
    public class GUIText : GUIElement
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public Vector2 pixelOffset;

        public override Rect GetScreenRect()
        {
            Vector2 a = Anchor() + pixelOffset;
            float size = fontSize > 0 ? fontSize : 16;
            return new Rect(a.x, a.y - size, (text ?? "").Length * size / 2, size);
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c && c.enabled) return c;
                }
                return null;
            }
        }

        public static Camera current { get { return main; } }

        float Scale() { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); }
        float Aspect() { return (float)Screen.width / Screen.height; }

        // x and y from 0 to 1 across the view, z the distance ahead of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            return new Vector3(0.5f + local.x / (z * Scale() * Aspect()) / 2, 0.5f + local.y / (z * Scale()) / 2, local.z);
        }

        public Ray ScreenPointToRay(Vector3 screenPosition)
        {
            float vx = (screenPosition.x / Screen.width - 0.5f) * 2, vy = (screenPosition.y / Screen.height - 0.5f) * 2;
            Vector3 local = new Vector3(vx * Scale() * Aspect(), vy * Scale(), 1);
            return new Ray(transform.position, transform.TransformDirection(local));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public float volume = 1;
        public bool loop;
        // How often Play has been called.
        public int playCount;
        bool playing;
        float startedAt;

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            playCount++;
        }

        public void Stop() { playing = false; }

        // Playing from Play until Stop, or until a clip that does not loop has run its length.
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && clip && clip.length > 0 && Time.time - startedAt >= clip.length) playing = false;
                return playing;
            }
        }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public float time;
        public float length;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = clip.length };
        }

        // Null for a clip the animation does not hold.
        public AnimationState this[string name]
        {
            get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
        }

        public bool Play()
        {
            AnimationState first = states.Values.FirstOrDefault();
            return first != null && Play(first.name);
        }

        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState other in states.Values) other.playing = false;
            s.playing = true;
            return true;
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.playing;
        }

        public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

        internal override Component CopyTo(GameObject target)
        {
            Animation a = (Animation)base.CopyTo(target);
            a.states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, length = p.Value.length });
            return a;
        }
    }

    public class ParticleEmitter : Behaviour
    {
        public bool emit;
        // How many particles Emit has sent out.
        public int emitted;

        public void Emit() { emitted++; }
    }
}
