// Stand-in for UnityEngine.Time, Application, PlayerPrefs, Input, KeyCode, Touch, Resources,
// TextAsset and Debug (Unity engine): the host sets time, input and settings; PlayerPrefs are held
// in memory and Save writes them to a file under persistentDataPath, read back at start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static float scaledTime, unscaled, levelLoadTime, frameDelta;
        internal static bool inFixed;

        /// <summary>
        /// Unity's Time.fixedDeltaTime is a public property that can be set; here the step is a
        /// fixed internal constant.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;

        public static float timeScale = 1;

        public static float time
        {
            get { return scaledTime; }
        }

        public static float deltaTime
        {
            get { return inFixed ? fixedDeltaTime : frameDelta; }
        }

        public static float realtimeSinceStartup
        {
            get { return unscaled; }
        }

        public static float timeSinceLevelLoad
        {
            get { return scaledTime - levelLoadTime; }
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ragdoll_game");
        public static string absoluteURL = "";
        public static string productName = "Ragdoll Game";
        public static string identifier = "com.example.ragdollgame";
        /// <summary>
        /// This is always false, while Unity reports true inside the editor.
        /// </summary>
        public static bool isEditor = false;
        public static string lastOpenedURL;

        /// <summary>
        /// This only records and prints the URL, while Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>Records that the game asked to quit (Host.QuitAsked); the host ends the run.</summary>
        public static void Quit()
        {
            Host.QuitAsked = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != Application.persistentDataPath) Load();
                return values;
            }
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        internal static void Load()
        {
            values = new Dictionary<string, string>();
            loadedFrom = Application.persistentDataPath;
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int i = line.IndexOf('=');
                if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
        }
    }

    /// <summary>
    /// Only these keys exist, and their numbers differ from Unity's, where Space is 32 and A is 97.
    /// </summary>
    public enum KeyCode
    {
        None, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    /// <summary>
    /// Unity also has Moved, Stationary and Canceled, so Ended is 1 here rather than Unity's 3.
    /// </summary>
    public enum TouchPhase
    {
        Began, Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseDown, mouseUp; // the left button's
        internal static List<Touch> touchList = new List<Touch>();
        internal static Vector3 mouse;
        internal static Vector2 scroll;

        public static bool anyKeyDown
        {
            get { return down.Count > 0 || mouseDown; }
        }

        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        public static Vector2 mouseScrollDelta
        {
            get { return scroll; }
        }

        public static bool GetKey(KeyCode k)
        {
            return held.Contains(k);
        }

        public static bool GetKeyDown(KeyCode k)
        {
            return down.Contains(k);
        }

        /// <summary>
        /// Only the left button (0) ever reports true, while Unity also reports the right (1) and
        /// middle (2) buttons.
        /// </summary>
        public static bool GetMouseButton(int b)
        {
            return b == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int b)
        {
            return b == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int b)
        {
            return b == 0 && mouseUp;
        }

        public static int touchCount
        {
            get { return touchList.Count; }
        }

        public static Touch GetTouch(int i)
        {
            return touchList[i];
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>Host-registered prefabs first, then the files under Resources beside the build: a Material or a TextAsset.</summary>
        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object o) && type.IsInstanceOfType(o)) return o;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            if (file == null) return null;
            // The Material is empty apart from its name and nothing is read from the file, while
            // Unity loads the real asset.
            if (type == typeof(Material)) return new Material { name = Path.GetFileName(path) };
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static ILogger unityLogger = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled) Console.WriteLine(message);
        }

        /// <summary>
        /// Warnings and errors go to standard output just as Log does, while Unity marks each with
        /// its log type.
        /// </summary>
        public static void LogWarning(object message)
        {
            Log(message);
        }

        public static void LogError(object message)
        {
            Log(message);
        }
    }
}
