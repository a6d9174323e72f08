// Stand-in for the Unity engine (UnityEngine): Application (level loads handed to the host, OpenURL recorded,
// Quit flagged), Screen, Input (no device: empty unless the host feeds it), Debug to the console, SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPath;
        private static string pendingLevel;
        private static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();

        // The player subscribes: raised at the end of the frame in which the code called LoadLevel, after the
        // old scene's objects (but those kept by DontDestroyOnLoad) are destroyed; the handler builds the new one.
        public static event Action<string> LevelLoadRequested;

        // Raised when the code calls Quit.
        public static event Action QuitCalled;

        // Names of the levels by build index, for LoadLevel(int); an index without a name is passed as its number.
        public static string[] LevelNames = new string[0];

        public static string loadedLevelName { get; private set; } = string.Empty;
        public static int loadedLevel { get; private set; }
        public static bool QuitRequested { get; private set; }
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>
        /// Only stored: nothing here paces frames, unlike Unity, which throttles the player to this
        /// rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        // Env UNITY_PERSISTENT_DATA_PATH, else a folder under the system temp dir; settable by the host.
        public static string persistentDataPath
        {
            get
            {
                string p = dataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "DungeonFinder", "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
            set { dataPath = value; }
        }

        public static void LoadLevel(string name) { pendingLevel = name; }

        public static void LoadLevel(int index) { LoadLevel(LevelName(index)); }

        /// <summary>
        /// Unlike Unity, where progress climbs while the scene loads, this reports 0.9 at once, and
        /// every pending operation completes together in the next FinishLevelLoad, whatever level
        /// that is.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            AsyncOperation op = new AsyncOperation();
            op.SetProgress(0.9f);
            pendingLoads.Add(op);
            return op;
        }

        private static string LevelName(int index)
        {
            return index >= 0 && index < LevelNames.Length && LevelNames[index] != null ? LevelNames[index] : index.ToString();
        }

        internal static string TakePendingLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            return level;
        }

        internal static void FinishLevelLoad(string level)
        {
            loadedLevelName = level;
            int index = Array.IndexOf(LevelNames, level);
            loadedLevel = index >= 0 ? index : int.TryParse(level, out int n) ? n : -1;
            Console.WriteLine("[Application] LoadLevel: " + level);
            LevelLoadRequested?.Invoke(level);
            foreach (AsyncOperation op in pendingLoads) op.Complete();
            pendingLoads.Clear();
        }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.WriteLine("[Application] OpenURL: " + url);
        }

        /// <summary>
        /// Unlike Unity, which closes the player, this only sets the flag and raises QuitCalled, so
        /// the calling code goes on running.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
            Console.WriteLine("[Application] Quit");
            QuitCalled?.Invoke();
        }

        internal static void ResetState()
        {
            pendingLevel = null;
            pendingLoads.Clear();
            LevelLoadRequested = null;
            QuitCalled = null;
            loadedLevelName = string.Empty;
            loadedLevel = 0;
            QuitRequested = false;
            OpenedURLs.Clear();
            targetFrameRate = -1;
        }
    }

    public static class Screen
    {
        // Portrait phone; 640 x 1136 is the resolution JApplication falls back on.
        public const int DefaultWidth = 640;
        public const int DefaultHeight = 1136;

        /// <summary>
        /// Settable by the host here, unlike Unity, where Screen.width and Screen.height are
        /// read-only.
        /// </summary>
        public static int width { get; set; } = DefaultWidth;
        public static int height { get; set; } = DefaultHeight;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void ResetState()
        {
            width = DefaultWidth;
            height = DefaultHeight;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }

        // Env UNITY_DEVICE_ID, else an id made from the machine name; settable by the host.
        public static string deviceUniqueIdentifier { get; set; } =
            Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? ("standin-" + Environment.MachineName.ToLowerInvariant());
    }

    // Values as in Unity, since the code casts numbers from its constant pool to KeyCode.
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    // No device. The host feeds it: SetMouse for the pointer and button 0 (a tap is a frame down, then a frame
    // up), PressKey for a key down during the next frame, HoldKey for a key held.
    public static class Input
    {
        private static Vector3 mouse;
        private static bool mouseDown;
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressedThisFrame = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Always empty in this stub, unlike Unity, where it holds the characters typed during the
        /// frame.
        /// </summary>
        public static string inputString { get; private set; } = string.Empty;

        public static void SetMouse(Vector3 position, bool buttonDown)
        {
            mouse = position;
            mouseDown = buttonDown;
        }

        public static void PressKey(KeyCode key) { pressed.Add(key); }

        public static void HoldKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        /// <summary>
        /// Only button 0 is ever reported; Unity also reports the right and middle buttons (1 and
        /// 2).
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }

        public static bool GetKey(KeyCode key) { return held.Contains(key) || pressedThisFrame.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressedThisFrame.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }

        // Unity's key names: "a", "1", "up", "down", "left", "right", "space", "return", "escape", ...
        private static KeyCode KeyFromName(string name)
        {
            string n = (name ?? string.Empty).Trim().ToLowerInvariant();
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            switch (n)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "space": return KeyCode.Space;
                case "return": case "enter": return KeyCode.Return;
                case "escape": return KeyCode.Escape;
                case "tab": return KeyCode.Tab;
                case "backspace": return KeyCode.Backspace;
            }
            // An unknown name gives KeyCode.None, so GetKey returns false, unlike Unity, which
            // throws an ArgumentException for a key name it does not know.
            return KeyCode.None;
        }

        internal static void BeginFrame()
        {
            pressedThisFrame.Clear();
            pressedThisFrame.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            pressedThisFrame.Clear();
            inputString = string.Empty;
        }

        internal static void ResetState()
        {
            mouse = Vector3.zero;
            mouseDown = false;
            held.Clear();
            pressed.Clear();
            pressedThisFrame.Clear();
            inputString = string.Empty;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        // Printing to the console can be turned off; Logged sees every message (for tests and the player).
        public static bool Echo = true;
        public static event Action<LogType, string> Logged;

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (Echo)
            {
                string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Error ? "Error: " : "Exception: ";
                Console.WriteLine(prefix + text);
            }
            Logged?.Invoke(type, text);
        }
    }
}
