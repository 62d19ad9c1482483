// Stand-in for Unity's value types and static services (not a rebuild of Unity): vectors, maths,
// time, input, screen, application, PlayerPrefs, logging, immediate-mode GUI and yield
// instructions, with only the members that src/ and the start use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Tan(float f) => (float)Math.Tan(f);
        public static float Asin(float f) => (float)Math.Asin(f);
        public static float Atan(float f) => (float)Math.Atan(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public static class Random
    {
        /// <summary>
        /// The generator always starts from seed 1 in this stub, so every run draws the same
        /// numbers unless InitState is called; Unity seeds it differently at each start.
        /// </summary>
        static System.Random generator = new System.Random(1);

        public static void InitState(int seed) => generator = new System.Random(seed);

        // The maximum is excluded, as in Unity's integer Range.
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float unscaledDeltaTime => Host.frameTime;
        /// <summary>
        /// Both the fixed step and the unscaled step equal Host.frameTime here, and fixedDeltaTime
        /// cannot be set, unlike Unity, where it is a separate, settable step.
        /// </summary>
        public static float fixedDeltaTime => Host.frameTime;
        public static float timeScale { get; set; } = 1;

        internal static void reset()
        {
            time = 0;
            frameCount = 0;
            timeScale = 1;
        }

        internal static void advance()
        {
            frameCount++;
            // Time.time is just frames times Host.frameTime and ignores timeScale, whereas Unity's
            // Time.time slows or stops when timeScale is lowered.
            time = frameCount * Host.frameTime;
        }
    }

    public enum KeyCode { Escape = 27 }

    // Mouse button 0 and the Escape key, each set by the host for one frame.
    public static class Input
    {
        internal static bool mouseDown, mouseUp, escapeDown;

        internal static void clear() => mouseDown = mouseUp = escapeDown = false;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escapeDown;
    }

    public struct Resolution
    {
        public int width, height;
    }

    // The window's size is the host's setting; fullScreen and SetResolution take effect at the end
    // of the frame, as in Unity.
    public static class Screen
    {
        static bool? wantedFullScreen;
        static (int width, int height, bool full)? wantedResolution;

        public static int width { get; private set; }
        public static int height { get; private set; }

        public static Resolution currentResolution =>
            new Resolution { width = Host.screenWidth, height = Host.screenHeight };

        static bool full;

        public static bool fullScreen { get => full; set => wantedFullScreen = value; }

        public static void SetResolution(int width, int height, bool fullscreen) =>
            wantedResolution = (width, height, fullscreen);

        internal static void reset()
        {
            width = Host.screenWidth;
            height = Host.screenHeight;
            full = false;
            wantedFullScreen = null;
            wantedResolution = null;
        }

        internal static void endOfFrame()
        {
            if (wantedFullScreen == null && wantedResolution == null)
                return;
            if (wantedFullScreen != null)
                full = wantedFullScreen.Value;
            if (wantedResolution != null)
                (width, height, full) = wantedResolution.Value;
            wantedFullScreen = null;
            wantedResolution = null;
            Host.show($"fullscreen: {(full ? "on" : "off")} {width}x{height}");
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        public static bool isEditor => false;
        /// <summary>
        /// The platform is always LinuxPlayer here, whatever the machine, unlike Unity, which
        /// reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath => folder("persistent");
        public static string temporaryCachePath => folder("cache");

        static string folder(string name) => Directory.CreateDirectory(Path.Combine(Host.dataFolder, name)).FullName;

        /// <summary>
        /// Nothing is opened in this stub; the URL is only reported to the host, while Unity hands
        /// it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Host.show("url: " + url);

        public static void Quit()
        {
            Host.show("quit");
            Host.quitRequested = true;
        }
    }

    // Kept in playerprefs.json in the data folder; Save writes it.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static string file => Path.Combine(Host.dataFolder, "playerprefs.json");

        internal static void load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(file))
                return;
            foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                values[entry.Key] = entry.Value.ValueKind == JsonValueKind.Number
                    ? entry.Value.GetInt32() : (object)entry.Value.GetString();
        }

        public static void Save() =>
            File.WriteAllText(file, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key, string defaultValue = "") =>
            values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;
    }

    // The game's log, on standard error.
    public static class Debug
    {
        public static void Log(object message) => Host.writeLog(message?.ToString() ?? "Null");
        public static void LogError(object message) => Host.writeLog("Error: " + message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogException(Exception exception) => Host.writeLog("Exception: " + exception);
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    // Labels drawn in OnGUI are kept for the frame, so that the host can show them.
    public static class GUI
    {
        /// <summary>
        /// Position and style are ignored, and nothing is drawn, unlike Unity, which draws the
        /// label in the given rectangle.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Host.addLabel(text);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
