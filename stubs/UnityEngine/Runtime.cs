// Stand-in for the Unity engine: time, input, screen, application, logging and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static double scaledTime, realTime;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get { return (float)scaledTime; } }
        /// <summary>
        /// Unlike Unity's wall-clock reading, this only grows by the frame lengths passed to
        /// Advance, so it stops between frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)realTime; } }
        public static int frameCount { get; private set; }
        internal static void Reset() { timeScale = 1f; deltaTime = unscaledDeltaTime = 0; scaledTime = realTime = 0; frameCount = 0; }
        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            scaledTime += deltaTime;
            realTime += frame;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape, P }

    /// <summary>Input for the current frame, set by the host or a test before the frame runs.</summary>
    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();
        public static Vector3 mousePosition;

        internal static void Reset() { touches = new Touch[0]; down.Clear(); up.Clear(); mousePosition = Vector3.zero; }
        internal static void EndFrame() { touches = new Touch[0]; down.Clear(); up.Clear(); }

        public static void SetTouches(params Touch[] value) { touches = value; }
        public static void SetKeyDown(string key) { down.Add(key.ToLowerInvariant()); }
        public static void SetKeyUp(string key) { up.Add(key.ToLowerInvariant()); }

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touches.Length) throw new ArgumentException("Index out of bounds.");
            return touches[index];
        }
        /// <summary>
        /// A name that is not a key gives false here, where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        public static bool GetKeyUp(string name) { return up.Contains(name.ToLowerInvariant()); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static int sleepTimeout;
        internal static void Reset() { width = 1920; height = 1080; sleepTimeout = 0; }
        /// <summary>
        /// The full-screen argument is ignored and only the size is stored.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        static int level;
        /// <summary>
        /// The second argument is ignored here.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public enum SystemLanguage { English, Japanese, French, Spanish, German, Italian, Korean, Portuguese, Russian, Chinese, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The folder saves go to; the host or a test sets it.</summary>
        public static string persistentDataPath { get; set; }
        public static string dataPath { get; set; }
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// Always NotReachable in this stub, where Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

        internal static void Reset()
        {
            loadedLevelName = string.Empty;
            persistentDataPath = persistentDataPath ?? Path.GetTempPath();
            dataPath = dataPath ?? AppContext.BaseDirectory;
        }

        /// <summary>
        /// Taken from the current UI culture, not the operating system's language; any language
        /// outside these ten gives Unknown, where Unity names many more.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "ja": return SystemLanguage.Japanese;
                    case "fr": return SystemLanguage.French;
                    case "es": return SystemLanguage.Spanish;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "ko": return SystemLanguage.Korean;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ru": return SystemLanguage.Russian;
                    case "zh": return SystemLanguage.Chinese;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, false); }
        public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
        public static void Quit() { Engine.quitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here, where Unity's value depends on the build settings.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        static void Write(string line, bool error)
        {
            Engine.log.Add(line);
            if (error) Engine.errors.Add(line);
            if (Engine.echo) Console.WriteLine(line);
        }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString(), false); }
        public static void LogWarning(object message) { Write("Warning: " + message, false); }
        public static void LogError(object message) { Write("Error: " + message, true); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Write("Exception: " + e, true); }
        /// <summary>
        /// Draws nothing, where Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() { return text; }
    }

    /// <summary>Loads from the Resources folder copied beside the program.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Reset() { cache.Clear(); }
        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        /// <summary>
        /// Only Material, Sprite, TextAsset and Object requests build anything; any other type
        /// gives null even when a file matches, and a material has no shader.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object found;
            if (cache.TryGetValue(key, out found)) return found;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(Material)) found = new Material((Shader)null) { name = name };
            else if (type == typeof(Sprite) || (type == typeof(Object) && file.EndsWith(".png"))) found = new Sprite { name = name };
            else if (type == typeof(TextAsset) || type == typeof(Object)) found = new TextAsset(File.ReadAllText(file)) { name = name };
            if (found != null) cache[key] = found;
            return found;
        }
    }

    /// <summary>Fetches a URL (http, https or file) on a background task; text once done.</summary>
    public class WWW
    {
        readonly System.Threading.Tasks.Task<string> task;
        public WWW(string url)
        {
            Uri uri = new Uri(url);
            if (uri.IsFile) task = System.Threading.Tasks.Task.Run(() => File.ReadAllText(uri.LocalPath));
            else task = new System.Net.Http.HttpClient().GetStringAsync(uri);
        }
        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return task.IsCompletedSuccessfully ? task.Result : string.Empty; } }
    }
}
