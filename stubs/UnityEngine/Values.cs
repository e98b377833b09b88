// Stand-in for the Unity engine and the web page around it: the components, values, input, saved
// preferences and page calls that the game's scripts use, and no more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 1, 0); } }

        public static Color Lerp(Color a, Color b, float t) {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
        }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public static class Mathf {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    public static class Random {
        /// <summary>
        /// Its value never reaches 1, since (2^24 − 1) / 2^24 is below 1. Unity's Random.value can
        /// return 1, because its range is inclusive.
        /// </summary>
        static readonly System.Random random = new System.Random();

        /// <summary>In [0, 1).</summary>
        public static float value { get { return (float)(random.Next(1 << 24) / (double)(1 << 24)); } }
    }

    public static class Time {
        /// <summary>Fixed step: the host runs sixty frames a second of game time.</summary>
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public static class Screen {
        /// <summary>
        /// Plain fixed fields here; in Unity these are properties that report the actual screen or
        /// window size.
        /// </summary>
        public static int width = 960;
        public static int height = 600;
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Keypad1 }

    public enum TouchPhase { Began }

    public struct Touch {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Answers what the host fed in for the current frame only.</summary>
    public static class Input {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static void Press(KeyCode key) { keys.Add(key); }
        public static void Begin(Vector2 position) { touches.Add(new Touch { position = position, phase = TouchPhase.Began }); }

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// True only in the frame the key was fed, just like GetKeyDown. In Unity, GetKey stays
        /// true on every frame while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        internal static void Clear() {
            keys.Clear();
            touches.Clear();
        }
    }

    public class Material {
        public Color color;
    }

    public class TextMesh : Component {
        public string text = "";
        public Color color;
    }

    public class AudioSource : Component {
        public float volume = 1f;
        public bool mute;
    }

    public class AudioClip {
    }

    public class ParticleSystem : Component {
        public Color startColor;
    }

    public class Camera : Component {
        public static Camera main {
            // Gives the Camera on the first active object that has one, whatever its tag. In
            // Unity, Camera.main is the first enabled camera tagged MainCamera.
            get { return GameObject.all.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    /// <summary>There are no clip files: every clip lasts one second of game time.</summary>
    public class Animation : Component {
        public string lastPlayed;
        float endsAt;

        public void Play(string clip) {
            lastPlayed = clip;
            endsAt = Engine.time + 1f;
        }

        public bool isPlaying { get { return Engine.time < endsAt - 0.0001f; } }
    }

    /// <summary>Kept in a plain file of key=value lines, read on first use after the path is set.</summary>
    public static class PlayerPrefs {
        static string path = "playerprefs.txt";
        static Dictionary<string, int> values;

        public static string Path {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, int> Values {
            get {
                return values ??= File.Exists(path)
                    ? File.ReadLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key) {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value) {
            Values[key] = value;
        }

        public static void Save() {
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>There is no web page here: each call into it is recorded and printed.</summary>
    public static class Application {
        public static readonly List<string> pageCalls = new List<string>();

        public static void ExternalEval(string script) {
            Record(script);
        }

        public static void ExternalCall(string functionName, params object[] args) {
            Record(functionName + "(" + string.Join(", ", args) + ")");
        }

        static void Record(string call) {
            pageCalls.Add(call);
            Console.WriteLine("page: " + call);
        }
    }
}
