// Stand-in for the Unity engine's runtime (UnityEngine): the frame loop, input, time, coroutines,
// triggers, scene loading, GUI labels and player prefs. Written from the callers in src/, not from the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: the scene registry and the frame loop that runs the scripts.</summary>
    public static class Host
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static string pending;

        public static string scene;
        public static double now, loadedAt;
        public static bool quit;
        public static readonly List<string> labels = new List<string>();
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Register(string name, Action build) => builders[name] = build;

        public static void Load(string name)
        {
            if (!builders.TryGetValue(name, out var build)) throw new ArgumentException("no scene is registered as " + name);
            objects.Clear();
            routines.Clear();
            touching.Clear();
            pending = null;
            scene = name;
            loadedAt = now;
            build();
        }

        /// <summary>Runs one frame of 1/60 s with these keys held.</summary>
        public static void Frame(params KeyCode[] held)
        {
            Input.Set(held);
            now += Time.deltaTime;
            labels.Clear();
            Triggers();
            var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var s in scripts.Where(s => s.gameObject.active && !s.awoken)) { s.awoken = true; Send(s, "Awake"); }
            foreach (var s in scripts.Where(s => s.gameObject.active && !s.started)) { s.started = true; Send(s, "Start"); }
            foreach (var s in scripts) if (s.started && s.gameObject.active) Send(s, "Update");
            foreach (var r in routines.ToList()) if (!r.done && now >= r.until - 1e-6) r.Step();
            routines.RemoveAll(r => r.done);
            foreach (var s in scripts) if (s.started && s.gameObject.active) Send(s, "OnGUI");
            if (pending != null) Load(pending);
        }

        static void Triggers()
        {
            var colliders = objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            foreach (var pair in touching.ToList())
            {
                if (Overlap(pair.Item1, pair.Item2)) continue;
                touching.Remove(pair);
                Tell(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j]) && touching.Add((colliders[i], colliders[j])))
                        Tell(colliders[i], colliders[j], "OnTriggerEnter2D");
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (!a.gameObject.active || !b.gameObject.active) return false;
            var d = a.transform.position - b.transform.position;
            return Math.Sqrt(d.x * d.x + d.y * d.y) < a.radius + b.radius;
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, message, b);
            foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, message, a);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(script, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void StopInactive()
        {
            foreach (var r in routines) if (!r.owner.gameObject.active) r.done = true;
        }

        internal class Routine
        {
            internal readonly MonoBehaviour owner;
            internal readonly IEnumerator iterator;
            internal double until;
            internal bool done;

            internal Routine(MonoBehaviour owner, IEnumerator iterator)
            {
                this.owner = owner;
                this.iterator = iterator;
                routines.Add(this);
            }

            internal void Step()
            {
                // Here anything but WaitForSeconds, a yielded IEnumerator included, resumes on the
                // next frame; Unity runs a yielded IEnumerator as a nested coroutine and waits for
                // it to end.
                if (!iterator.MoveNext()) done = true;
                else until = now + ((iterator.Current as WaitForSeconds)?.seconds ?? 0);
            }
        }
    }

    /// <summary>
    /// Every frame lasts exactly 1/60 s here, whereas Unity's deltaTime is the measured length of
    /// the last frame.
    /// </summary>
    public static class Time { public static float deltaTime => 1f / 60; }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Only these twelve keys exist, unlike Unity's far larger KeyCode, so any other key name fails
    /// to parse.
    /// </summary>
    public enum KeyCode { A, B, D, K, X, Space, Escape, F9, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Set(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Records only the text for the screen dump and ignores position and style, whereas Unity
        /// draws the label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Host.labels.Add(text);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;

        /// <summary>
        /// Takes effect at once here; Unity switches resolution only when the current frame has
        /// finished.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings { public static int vSyncCount = 1; }

    public static class Cursor { public static bool visible = true; }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void Quit() => Host.quit = true;
    }

    /// <summary>Keeps its values in a small text file beside the program, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        /// <summary>
        /// Reads the whole file on every call and caches nothing, unlike Unity, which keeps prefs
        /// in memory and in a per-platform store.
        /// </summary>
        static Dictionary<string, float> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static float GetFloat(string key) => Read().TryGetValue(key, out var v) ? v : 0;

        public static void SetFloat(string key, float value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }
}
