// Stand-in for the rest of the Unity engine that the game's scripts call: saved data, time, input,
// logging, sound, GUI and the renderer parts, which only hold their values.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Saved data; Save writes the file that the next start reads back.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>The file: the environment variable PLAYERPREFS_FILE, else player.prefs in the working folder.</summary>
        public static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "player.prefs"; }
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value.ToString(); }
        public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static double scaledTime;
    }

    /// <summary>
    /// Only UpArrow exists here. GetKeyDown(KeyCode.UpArrow) looks up the name "up" in the set of
    /// keys the host marks as pressed.
    /// </summary>
    public enum KeyCode { UpArrow }

    /// <summary>Answers the keys that the host holds down.</summary>
    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        public static bool GetKey(string name) { return held.Contains(name); }

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(Name(key)); }

        static string Name(KeyCode key) { return key.ToString().Replace("Arrow", "").ToLowerInvariant(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        /// <summary>Sends OnApplicationQuit and ends the host's run.</summary>
        public static void Quit()
        {
            EngineHost.Broadcast("OnApplicationQuit", null);
            EngineHost.Quitting = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable values. In Unity, Screen.width and Screen.height are read-only
        /// and report the actual window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    /// <summary>Keeps what was drawn this frame for the host to print.</summary>
    public static class GUI
    {
        internal static readonly List<string> drawn = new List<string>();
        public static void Box(Rect position, string text) { drawn.Add("box " + text); }
        public static void Label(Rect position, string text) { drawn.Add("label " + text); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Prints the clip's name when the source is enabled.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (enabled) Console.WriteLine("sound: " + (clip == null ? "none" : clip.name));
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>
        /// Any parameter name is accepted and stored. Reading a name that was never set gives 0
        /// with no warning, whereas Unity warns about a parameter the controller lacks.
        /// </summary>
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
    }

    public class Mesh : Object { }
    public class Material : Object { }
    public class Sprite : Object { }
    public class MeshFilter : Component { public Mesh mesh; }
    public class MeshRenderer : Component { public Material material; }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogDensity;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
