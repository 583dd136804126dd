// Stand-in for the Unity engine's object model (UnityEngine): GameObject, components, transforms
// and the leaf components that the scripts drive. Written from the callers in src/, not from the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class ScriptableObject { }

    public class Texture { public string name; }

    public class Texture2D : Texture { }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        internal bool self = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = new Transform { gameObject = this, parent = parent?.transform };
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        /// <summary>Active in the hierarchy: this object and every parent are switched on.</summary>
        public bool active => self && (transform.parent == null || transform.parent.gameObject.active);

        public void SetActive(bool value)
        {
            self = value;
            if (!value) Host.StopInactive();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Unity calls Awake at once when a script is added to an active object; here Awake and
        /// Start wait for the next Host.Frame.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Unity's Find skips inactive objects; this one returns the first object of that name,
        /// active or not.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (gameObject.active) new Host.Routine(this, routine).Step();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var r in Host.routines) if (r.iterator == routine) r.done = true;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        internal Vector3 Turned(float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(x * c - y * s), (float)(x * s + y * c), z);
        }
    }

    /// <summary>Only turns about z exist in this 2D game, so a rotation is its z angle.</summary>
    public struct Quaternion
    {
        /// <summary>
        /// This z is the angle in degrees, unlike Unity's Quaternion.z, which is a component of a
        /// unit quaternion; Euler ignores x and y.
        /// </summary>
        public float z;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = z };
    }

    public class Transform : Component
    {
        internal Transform parent;
        public Vector3 localPosition;
        internal float localAngle;

        float angle => (parent?.angle ?? 0) + localAngle;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition.Turned(parent.angle);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => new Quaternion { z = angle };
            set => localAngle = value.z - (parent?.angle ?? 0);
        }

        public Vector3 right => new Vector3(1, 0, 0).Turned(angle);

        public void Rotate(float x, float y, float z) => localAngle += z;

        public Vector3 InverseTransformPoint(Vector3 point) => (point - position).Turned(-angle);
    }

    public class RectTransform : Component { public Vector3 anchoredPosition; }

    /// <summary>A circle trigger around its object's position.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.1f;
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Animator : Component
    {
        public readonly HashSet<string> triggers = new HashSet<string>();
        /// <summary>
        /// A trigger stays set until ResetTrigger; Unity's animator also clears it when a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public float pitch = 1, volume = 1;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener { public static float volume = 1; }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }
}
