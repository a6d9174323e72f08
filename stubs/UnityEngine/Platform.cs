// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI (nothing drawn, no button pressed),
// TouchScreenKeyboard (the host types into it), and the Android bridge (AndroidJavaClass/Object/Proxy),
// which answers from a settings table so that, e.g., GameVersion reads a version name and code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            font = other.font;
            fontSize = other.fontSize;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
        }

        // No glyphs here: each character is taken as half the font size wide, a line as the font size high.
        public Vector2 CalcSize(GUIContent content)
        {
            int size = fontSize > 0 ? fontSize : 12;
            string[] lines = (content.text ?? string.Empty).Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = Math.Max(longest, l.Length);
            return new Vector2(longest * size * 0.5f, lines.Length * size);
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }

    // Only called from OnGUI, which the stand-in loop does not call: it draws nothing and no button is pressed.
    public static class GUI
    {
        public static Color color = Color.white;
        public static bool enabled = true;
        public static GUISkin skin = new GUISkin();

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
        public static void DrawTexture(Rect position, Texture image, ScaleMode mode, bool alphaBlend, float imageAspect) { }
    }

    public enum TouchScreenKeyboardType
    {
        Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress
    }

    // The host plays the user: TouchScreenKeyboard.Current is the last one opened; Submit closes it.
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Current { get; private set; }

        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get; private set; }
        public bool wasCanceled { get; private set; }
        public TouchScreenKeyboardType type { get; private set; }

        private TouchScreenKeyboard(string text, TouchScreenKeyboardType type)
        {
            this.text = text ?? string.Empty;
            this.type = type;
            active = true;
        }

        /// <summary>
        /// All options after the text are ignored in this stub, and each call replaces Current; in
        /// Unity they set how the on-screen keyboard looks and behaves.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default,
            bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
        {
            Current = new TouchScreenKeyboard(text, type);
            return Current;
        }

        public void Submit(string typed)
        {
            text = typed;
            done = true;
            active = false;
        }

        internal static void ResetState() { Current = null; }
    }

    // Java objects do not exist here. A call answers from Settings, by member name (e.g. "versionName",
    // "versionCode", "getPackageName"); a call that asks for a Java object gets a new stand-in object named
    // after the member, so chains like currentActivity.getPackageManager().getPackageInfo(...) go through;
    // anything else gives default(T). Every call is noted in Calls.
    public class AndroidJavaObject : IDisposable
    {
        public static readonly Dictionary<string, object> Settings = DefaultSettings();
        public static readonly List<string> Calls = new List<string>();

        public string ClassName { get; private set; }

        /// <summary>
        /// The arguments are ignored and no Java object is made, unlike Unity, which calls the Java
        /// class's constructor with them.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

        private static Dictionary<string, object> DefaultSettings()
        {
            string name = Environment.GetEnvironmentVariable("GAME_VERSION_NAME");
            int code;
            if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_VERSION_CODE"), out code)) code = 1;
            return new Dictionary<string, object>
            {
                { "versionName", string.IsNullOrEmpty(name) ? "1.0.0" : name },
                { "versionCode", code },
                { "getPackageName", "com.miveno.dungeonlink" },
            };
        }

        private T Answer<T>(string member, object[] args)
        {
            Calls.Add(ClassName + "." + member + "(" + string.Join(", ", args ?? new object[0]) + ")");
            if (Settings.TryGetValue(member, out object v))
            {
                if (v == null) return default(T);
                if (v is T t) return t;
                return (T)Convert.ChangeType(v, typeof(T));
            }
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
            {
                return (T)(object)new AndroidJavaObject(ClassName + "." + member);
            }
            return default(T);
        }

        public T Call<T>(string method, params object[] args) { return Answer<T>(method, args); }
        public T CallStatic<T>(string method, params object[] args) { return Answer<T>(method, args); }
        public void CallStatic(string method, params object[] args) { Answer<object>(method, args); }
        public T Get<T>(string field) { return Answer<T>(field, null); }
        public T GetStatic<T>(string field) { return Answer<T>(field, null); }

        /// <summary>
        /// Does nothing in this stub; in Unity, Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // A Java interface implemented in C#; nothing calls it from Java here.
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
