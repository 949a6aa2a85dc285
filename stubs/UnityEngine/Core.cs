// Stand-in for the Unity engine's value types, clock, input, device and settings (not Unity's code),
// written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        /// <summary>
        /// The comparison is exact in this stub, while Unity's Vector2 == counts two vectors as
        /// equal when they differ by less than a small epsilon.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override bool Equals(object o) => o is Vector2 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"({x:0.###}, {y:0.###})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z = 0, float w = 0) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size => new Vector2(width, height);
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    /// <summary>Game time: it moves only as the host runs frames.</summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// It follows game time here, so it stands still between frames, while Unity's value is
        /// real time and keeps running.
        /// </summary>
        public static float realtimeSinceStartup => time;
        public static int frameCount { get; private set; }
        internal static void Advance(float seconds) { deltaTime = seconds; time += seconds; frameCount++; }
        internal static void Reset() { time = deltaTime = 0; frameCount = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum KeyCode { Escape, Menu }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public enum RuntimePlatform { Android }

    public enum SystemLanguage { English, Chinese, ChineseSimplified, ChineseTraditional }

    public static class Application
    {
        /// <summary>This is an Android game.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>From LANG: zh gives Chinese; set by tests.</summary>
        public static SystemLanguage systemLanguage { get; set; } =
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
        /// <summary>The StreamingAssets folder copied beside the built game.</summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>Saved data (PlayerPrefs, the database copy): KILLER_SUDOKU_DATA, else ~/.local/share/KillerSudoku.</summary>
        public static string persistentDataPath { get; set; } = Environment.GetEnvironmentVariable("KILLER_SUDOKU_DATA") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "KillerSudoku");
        public static void Quit() => EngineStandIn.quitRequested = true;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.json, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != File)
                {
                    loadedFrom = File;
                    values = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            if (value == null) Values.Remove(key); else Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Set(key, null);
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        /// <summary>
        /// A stored value that is not an integer, such as one written with SetString, makes
        /// int.Parse throw here. Unity keeps each key's type and returns the default when the type
        /// does not match.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out var v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>Reads JSON into an object's public fields, matched by name.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also sets public properties that have setters, while Unity's
        /// JsonUtility fills only serializable fields.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class HideInInspectorAttribute : Attribute { }
    public class ExecuteInEditModeAttribute : Attribute { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) => this.text = text;
    }

    /// <summary>A bundle is a folder: LoadAsset returns the named file's text, or null.</summary>
    public class AssetBundle : Object
    {
        string folder;
        /// <summary>
        /// This never fails, even when the folder is missing, while Unity returns null for a bundle
        /// it cannot load.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => new AssetBundle { folder = path };
        public T LoadAsset<T>(string name) where T : Object
        {
            var path = Path.Combine(folder, name);
            return System.IO.File.Exists(path) ? new TextAsset(System.IO.File.ReadAllText(path)) as T : null;
        }
        /// <summary>
        /// The argument is ignored here. In Unity, true also destroys the assets already loaded
        /// from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => destroyed = true;
    }

    /// <summary>A bag of shader properties; the constructor copies another material's.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) => properties = new Dictionary<string, object>(source.properties);
        /// <summary>
        /// Each value keeps the type it was set with, so SetInt followed by GetFloat throws
        /// InvalidCastException here. Unity stores ints as floats and reads them back either way.
        /// </summary>
        T Get<T>(string key) => properties.TryGetValue(key, out var v) ? (T)v : default;
        public float GetFloat(string key) => Get<float>(key);
        public void SetFloat(string key, float value) => properties[key] = value;
        public int GetInt(string key) => Get<int>(key);
        public void SetInt(string key, int value) => properties[key] = value;
        public Vector4 GetVector(string key) => Get<Vector4>(key);
        public void SetVector(string key, Vector4 value) => properties[key] = value;
        public Color GetColor(string key) => Get<Color>(key);
        public void SetColor(string key, Color value) => properties[key] = value;
        public List<Vector4> GetVectorArray(string key) => Get<List<Vector4>>(key);
        public void SetVectorArray(string key, List<Vector4> values) => properties[key] = values.ToList();
    }

    public class Sprite : Object
    {
        public Rect rect { get; set; }
    }

    public class Camera : Behaviour { }

    public class Renderer : Component { }

    public class MeshRenderer : Renderer
    {
        public Material sharedMaterial { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        /// <summary>
        /// The whole array is replaced, so positionCount becomes its length. Unity copies only
        /// positionCount points and leaves the count unchanged.
        /// </summary>
        public void SetPositions(Vector3[] values) => positions = values.ToArray();
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Animator : Behaviour
    {
        /// <summary>The triggers set so far, in order.</summary>
        public List<string> Triggers { get; } = new List<string>();
        /// <summary>
        /// Triggers are only recorded and logged here, and no state machine runs to consume them.
        /// </summary>
        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            Debug.Log($"{this.name}: trigger {name}");
        }
    }

    public static class RectTransformUtility
    {
        // With no camera the canvas is drawn straight onto the screen, so screen and world points agree.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Only the rect's position is taken off, while Unity also undoes the rect's rotation
            // and scale.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
