// Stand-in of Unity's value types, camera, textures and static services (Application, Time,
// PlayerPrefs, Debug, Screen, Resources, Input, GUI): only what the app's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        internal static Vector3 Add(Vector3 a, Vector3 b, float sign) { return new Vector3(a.x + sign * b.x, a.y + sign * b.y, a.z + sign * b.z); }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Max(0f, Math.Min(1f, t));
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
        public static bool operator !=(Rect a, Rect b) { return !(a == b); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float orthographicSize { get; set; } = 1f;

        public static Camera main
        {
            get
            {
                var go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>World units are pixels with the origin at the screen's centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x + Screen.width / 2f, position.y + Screen.height / 2f, position.z);
        }
    }

    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }

    /// <summary>Keeps the bytes it was made from and where they came from; reads the size of a PNG or JPEG.</summary>
    public sealed class Texture2D : Texture
    {
        internal byte[] data = new byte[0];
        internal string source = "";
        int mWidth, mHeight;

        internal Texture2D(byte[] bytes, string source)
        {
            data = bytes;
            this.source = source;
            ReadSize();
        }

        public override int width { get { return mWidth; } }
        public override int height { get { return mHeight; } }
        /// <summary>
        /// Returns the source bytes unchanged, so PNG data stays PNG; Unity encodes the pixels into
        /// the named format.
        /// </summary>
        public byte[] EncodeToJPG() { return data; }
        public byte[] EncodeToPNG() { return data; }
        public override string ToString() { return source; }

        void ReadSize()
        {
            byte[] d = data;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                mWidth = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                mHeight = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return;
            }
            for (int i = 2; d.Length > 3 && d[0] == 0xFF && d[1] == 0xD8 && i + 9 < d.Length;)
            {
                if (d[i] != 0xFF) return;
                byte marker = d[i + 1];
                int length = (d[i + 2] << 8) | d[i + 3];
                if (marker >= 0xC0 && marker <= 0xC3)
                {
                    mHeight = (d[i + 5] << 8) | d[i + 6];
                    mWidth = (d[i + 7] << 8) | d[i + 8];
                    return;
                }
                i += 2 + length;
            }
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, Android = 11 }

    public enum KeyCode { Escape = 27 }

    public static class Application
    {
        internal static bool quitting;

        /// <summary>
        /// Always Android, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath
        {
            get
            {
                // Comes from PERSISTENT_DATA_PATH, else from PersistentData under the working
                // directory, and is created if missing; Unity chooses the folder itself.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = "PersistentData";
                path = Path.GetFullPath(path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only sets a flag that the player loop checks; Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit() { quitting = true; }
    }

    public static class Time
    {
        internal static float frameTime;
        public static float time { get { return frameTime; } }
    }

    /// <summary>Kept in PlayerPrefs.json in the persistent data folder; written on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return prefs;
            }
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Prefs.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.Remove(key); }

        internal static void Flush()
        {
            if (prefs != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        /// <summary>Forgets what is in memory, as a new start of the program does.</summary>
        internal static void Reload() { prefs = null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("log: " + message); }
        internal static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280; Unity reports the real screen size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Resources
    {
        /// <summary>
        /// Unloads nothing; Unity frees unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class Input
    {
        /// <summary>
        /// Only Escape can read as pressed, from a flag the player sets; Unity reports each key's
        /// state for the frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && Scene.escapePressed; }
    }

    public static class GUI
    {
        /// <summary>
        /// Ignores position and draws nothing, returning true when text matches the player's gui
        /// command, whereas Unity returns true when its drawn button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return Scene.guiPressed == text; }
    }
}
