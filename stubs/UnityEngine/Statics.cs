// Stand-in for the Unity engine: Debug, Application, Time, Screen, settings, input and attributes.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public static partial class Debug
    {
        public static void Log(object message) { EngineHost.Log("[Log] " + message); }
        public static void LogWarning(object message) { EngineHost.Log("[Warning] " + message); }
        public static void LogError(object message) { World.errors++; EngineHost.Log("[Error] " + message); }
        public static void LogException(Exception exception) { World.errors++; EngineHost.Log("[Exception] " + exception); }
        /// <summary>
        /// The context object is ignored here; in Unity it links the console entry to that object
        /// in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { English = 10, Japanese = 22, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static partial class Application
    {
        internal static string dataFolder = ".player";
        /// <summary>
        /// A fixed platform in this stub, whatever the machine, unlike Unity, which reports the
        /// platform that is running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// A fixed language in this stub; Unity reads the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
        /// <summary>
        /// Always reports local-network reachability in this stub, even offline; Unity reports the
        /// device's connection state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = 30;
        public static string version { get { return "1.0.0"; } }
        /// <summary>
        /// Unlike Unity's per-app platform folder, this path lies under dataFolder beside the
        /// working directory and is created on every read.
        /// </summary>
        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }

        static string Folder(string sub)
        {
            var path = Path.GetFullPath(Path.Combine(dataFolder, sub));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Only logs the URL; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.Log("[OpenURL] " + url); }
        /// <summary>
        /// Only logs; Unity closes the player.
        /// </summary>
        public static void Quit() { EngineHost.Log("[Quit]"); }
    }

    public static partial class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// In this stub deltaTime never scales with timeScale, so it already equals the unscaled
        /// value; in Unity deltaTime is multiplied by timeScale.
        /// </summary>
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        /// <summary>
        /// The stopwatch starts when Time is first initialized, not when the application starts as
        /// in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

        internal static void Advance()
        {
            // A fixed step instead of measured frame time: a target of 30 gives 1/30 s every
            // frame, and a target of 0 or less also falls back to 30. Time.time also ignores
            // timeScale here, unlike Unity.
            deltaTime = 1f / Math.Max(1, Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            time += deltaTime;
            frameCount++;
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static partial class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static partial class Screen
    {
        public static int width { get { return 750; } }
        public static int height { get { return 1334; } }
        public static float dpi { get { return 320; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
    }

    public enum ShadowQuality { Disable, HardOnly, All }

    public static partial class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static ShadowQuality shadows { get; set; }
    }

    public static partial class SystemInfo
    {
        public static string operatingSystem { get { return "Android OS (stand-in)"; } }
        public static string deviceModel { get { return "stand-in device"; } }
        public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>No touch screen: nobody touches it but the host's taps, which go through the event system,
    /// and its long taps and drags, which hold one finger down (at the pointer) while frames run.</summary>
    public static partial class Input
    {
        internal static TouchPhase? heldPhase;
        internal static Vector2 heldPosition;
        public static int touchCount { get { return heldPhase == null ? 0 : 1; } }
        public static Touch[] touches { get { return heldPhase == null ? new Touch[0] : new[] { new Touch { fingerId = 0, position = heldPosition, phase = heldPhase.Value } }; } }
        public static Touch GetTouch(int index) { if (index < touchCount) { return touches[index]; } throw new ArgumentException("Index out of bounds."); }
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Always false in this stub, since no mouse is read.
        /// </summary>
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class DisallowMultipleComponent : Attribute { }

    public sealed partial class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }

    public sealed partial class PlayerPrefs
    {
        static System.Collections.Generic.Dictionary<string, string> values;

        /// <summary>
        /// Stored as JSON one folder above persistentDataPath and written only by Save, unlike
        /// Unity, which uses the platform's own preference store.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "..", "playerprefs.json"); } }

        static System.Collections.Generic.Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new System.Collections.Generic.Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Unload() { values = null; }

        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && int.TryParse(v, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var i) ? i : defaultValue; }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllText(FilePath, Newtonsoft.Json.JsonConvert.SerializeObject(Values)); }
    }
}
