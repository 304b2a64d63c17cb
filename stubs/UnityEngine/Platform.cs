// Stand-in for the Unity engine's platform services: Time, Screen (a portrait phone), Application
// (Android), PlayerPrefs (a file in persistentDataPath; Unity's thread only), Resources (read from
// the Resources folder beside the program), assets (TextAsset, Texture2D, Sprite, AudioClip),
// AudioSource (plays nothing and prints what it was asked), Input, Debug, and the Android Java
// bridge (prints calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's platform classes for a desktop run: a fixed phone screen, Android as the
    /// platform, PlayerPrefs kept as tab-separated lines in a file, Resources read from disk, and
    /// printed lines in place of sound, URLs and Java calls.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = EngineLoop.FrameSeconds;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        private static ScreenOrientation _orientation = ScreenOrientation.Portrait;

        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        /// <summary>
        /// dpi is fixed at 480, where Unity reports the device's own value.
        /// </summary>
        public static float dpi { get { return 480f; } }

        /// <summary>Rotating between portrait and landscape swaps width and height.</summary>
        public static ScreenOrientation orientation
        {
            get { return _orientation; }
            set
            {
                bool wasPortrait = IsPortrait(_orientation);
                _orientation = value;
                if (wasPortrait != IsPortrait(value))
                {
                    int w = width;
                    width = height;
                    height = w;
                }
            }
        }

        private static bool IsPortrait(ScreenOrientation o) { return o == ScreenOrientation.Portrait || o == ScreenOrientation.PortraitUpsideDown; }
    }

    public static class Application
    {
        /// <summary>
        /// Always Android here, where Unity reports the platform it actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>The app's data folder: APP_DATA_DIR when set, else a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("APP_DATA_DIR");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".leagueapp", "files");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static void OpenURL(string url) { Console.WriteLine("[device] open URL " + url); }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                // Throws only on the thread that runOnUiThread starts, while Unity throws on every
                // thread other than its main one.
                if (System.Threading.Thread.CurrentThread == AndroidJavaObject.uiThread) throw new InvalidOperationException("PlayerPrefs can only be called from the main thread.");
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (System.IO.File.Exists(File))
                {
                    foreach (var line in System.IO.File.ReadAllLines(File))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static int GetInt(string key) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static string GetString(string key) { return Values.TryGetValue(key, out var v) ? v : string.Empty; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            if (values == null) return;
            System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        private readonly string _text;
        public TextAsset(string text) { _text = text; }
        public string text { get { return _text; } }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }

        /// <summary>A texture of a PNG's size; other data gives Unity's 8x8 "missing" texture.</summary>
        internal static Texture2D FromBytes(byte[] data)
        {
            bool png = data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            if (!png) return new Texture2D(8, 8);
            return new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
        }

        private static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        /// <summary>
        /// isPlaying is always false and Play only prints, whereas Unity's AudioSource reports true
        /// while a clip plays.
        /// </summary>
        public bool isPlaying { get { return false; } }

        public void Play() { Print(clip); }
        public void Stop() { }
        public void PlayOneShot(AudioClip c) { Print(c); }

        private void Print(AudioClip c) { Console.WriteLine("[sound] " + name + " plays " + (c != null ? c.name : "nothing") + (mute ? " (muted)" : "")); }
    }

    /// <summary>Loads files from the Resources folder beside the program: PNG as Texture2D, other files as TextAsset.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var cached)) return cached;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            if (file == null) return null;
            Object asset = file.EndsWith(".png")
                ? (Object)Texture2D.FromBytes(System.IO.File.ReadAllBytes(file))
                : new TextAsset(System.IO.File.ReadAllText(file));
            asset.name = Path.GetFileName(path);
            loaded[path] = asset;
            return asset;
        }

        public static void UnloadUnusedAssets() { loaded.Clear(); }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>The device's Java side: calls are printed; runOnUiThread runs its runnable on the device's UI thread (not Unity's) and waits for it.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        internal static System.Threading.Thread uiThread;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable runnable)
            {
                uiThread = new System.Threading.Thread(() => { try { runnable(); } catch (Exception e) { Debug.LogException(e); } });
                uiThread.Start();
                // Joining makes the caller wait for the runnable, while Android's runOnUiThread
                // only posts it from another thread and returns at once.
                uiThread.Join();
                return;
            }
            Console.WriteLine("[java] " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.className : a)) + ")");
        }

        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }

        /// <summary>
        /// Ignores its arguments and returns an object named after the call instead of a Java
        /// result.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(className + "." + methodName + "()"); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
