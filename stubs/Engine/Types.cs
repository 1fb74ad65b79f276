// Plain stand-in of the game engine (namespace UnityEngine): values, time, input, settings, sound and
// the web request that the game's scripts call. Not the engine; it only lets the project's code run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        /// <summary>
        /// This prints only x and y, with two decimals, unlike Unity, which also prints z.
        /// </summary>
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
    }

    public struct Color
    {
        /// <summary>
        /// This gives an empty value, unlike Unity, whose green is (0, 1, 0, 1).
        /// </summary>
        public static Color green { get { return new Color(); } }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    }

    public static class Random
    {
        /// <summary>
        /// It is seeded with a fixed 1, so every run draws the same numbers, unlike Unity, which
        /// seeds itself differently each run.
        /// </summary>
        internal static System.Random rnd = new System.Random(1);
        public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return rnd.Next(min, max); }
    }

    public static class Time
    {
        /// <summary>
        /// Both deltas are fixed at 0.02 s, and time counts frames at that step, so 50 frames make
        /// one second. In Unity, deltaTime varies with the frame rate.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get { return (float)(Loop.Frame * 0.02); } }
    }

    public enum KeyCode { None, UpArrow, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        /// <summary>The host presses or releases a key; a press counts as "down" for the next frame only.</summary>
        public static void Set(KeyCode k, bool pressed)
        {
            if (pressed && held.Add(k)) down.Add(k);
            if (!pressed) held.Remove(k);
        }
    }

    public static class LayerMask
    {
        /// <summary>
        /// An unknown name gives 0 here, unlike Unity, which returns -1.
        /// </summary>
        public static int NameToLayer(string name) { return name == "Player" ? 8 : name == "Trigger" ? 9 : 0; }
    }

    /// <summary>Kept in a file, so progress survives a restart as on a device.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;
        internal static void Open(string path)
        {
            file = path;
            values = File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }
        public static int GetInt(string key) { return values.TryGetValue(key, out var v) ? int.Parse(v) : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out var v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int v) { values[key] = v.ToString(); }
        public static void SetFloat(string key, float v) { values[key] = v.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static void Save() { if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value)); }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Loop.pendingScene = name; }
        public static void Quit() { PlayerPrefs.Save(); Loop.Quit = true; Loop.Print("[quit]"); }
        public static void OpenURL(string url) { Loop.Print("[url] " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Loop.Print("[log] " + message); }
        public static void LogError(object message) { Loop.Print("[log] " + message); }
        /// <summary>
        /// This draws nothing, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>The host registers the prefabs that the game loads by path.</summary>
    public static class Resources
    {
        public static Func<string, Object> Source = p => null;
        public static Object Load(string path) { return Source(path); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        void Say(string what) { Loop.Print("[music] " + (clip == null ? name : clip.name) + " " + what); }
        public void Play() { isPlaying = true; Say("play"); }
        public void Stop() { isPlaying = false; Say("stop"); }
        public void Pause() { isPlaying = false; Say("pause"); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Loop.Print("[sound] " + (clip == null ? "(none)" : clip.name));
        }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public string state;
        public static int StringToHash(string name) { names[name.GetHashCode()] = name; return name.GetHashCode(); }
        public void Play(int hash) { state = names[hash]; }
    }

    public class Renderer : Behaviour { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A web request that a coroutine yields on; the frame waits for its answer.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly Task<string> task;
        public WWW(string url) { task = client.GetStringAsync(url); }
        internal void Wait() { try { task.Wait(); } catch (Exception) { } }
        public string text { get { return task.IsCompletedSuccessfully ? task.Result : null; } }
        public string error { get { return task.IsCompletedSuccessfully ? null : "request failed"; } }
    }

    public class HideInInspector : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
