// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    #region Attributes (inspector markers; no effect here except RequireComponent)
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public readonly float height;
        public SpaceAttribute() : this(8f) { }
        public SpaceAttribute(float height) => this.height = height;
    }

    /// <summary>AddComponent adds the listed components first when they are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;

        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent)
        {
            m_Type1 = requiredComponent2;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2)
        {
            m_Type2 = requiredComponent3;
        }
    }

    #endregion

    #region Yield instructions
    public class YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine once Time.time has advanced by the given seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) => m_seconds = seconds;
    }

    /// <summary>Resumes after the current frame's updates.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Returned by StartCoroutine; yielding it waits until that coroutine ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_root;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal int m_readyFrame;
        internal double m_readyTime;
        internal Coroutine m_waitFor;
        internal Coroutine() { }
    }

    #endregion

    /// <summary>Log lines go to standard error, prefixed "[Debug] "; drawing does nothing.</summary>
    public static class Debug
    {
        static void Write(string level, object message) => Console.Error.WriteLine("[Debug] " + level + (message is null ? "Null" : message.ToString()));
        public static void Log(object message) => Write("", message);
        /// <summary>
        /// The context argument is ignored here; in Unity it lets the editor select that object
        /// from the log entry.
        /// </summary>
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
    }

    /// <summary>Input state the host sets (mousePosition).</summary>
    public static class Input
    {
        /// <summary>
        /// In this stub it is settable and only the host changes it; Unity's is read-only and
        /// follows the real mouse.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed, settable value here; Unity's is read-only and reports the actual device.
        /// </summary>
        public static string deviceModel { get; set; } = "PC";
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 and settable here; Unity's width and height are read-only and give
        /// the real window size.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    /// <summary>Platform facts the host may set; Quit is only recorded.</summary>
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// A temporary folder, settable here; Unity's is read-only and chosen per platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin");
        public static bool quitRequested { get; set; }
        /// <summary>
        /// Always true here; in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        /// <summary>
        /// Only sets quitRequested here; Unity closes the player and ignores the call in the
        /// editor.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    /// <summary>
    /// Kept in memory; Save writes persistentDataPath/PlayerPrefs.txt, one "key TAB type TAB value"
    /// line per key. The file is read on first access (again after Host.Reset).
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static string FilePath => Application.persistentDataPath + "/PlayerPrefs.txt";

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values is null) Load();
                return s_values;
            }
        }

        internal static void DropCache() => s_values = null;

        static void Load()
        {
            s_values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[0]);
                CultureInfo inv = CultureInfo.InvariantCulture;
                switch (parts[1])
                {
                    case "int":
                        s_values[key] = int.Parse(parts[2], inv);
                        break;
                    case "float":
                        s_values[key] = float.Parse(parts[2], inv);
                        break;
                    case "string":
                        s_values[key] = Unescape(parts[2]);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes a text file under persistentDataPath, where Unity uses platform storage such as
        /// the Windows registry.
        /// </summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            var keys = new List<string>(Values.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
            {
                object v = s_values[key];
                string type = v is int ? "int" : v is float ? "float" : "string";
                string text = v is string s ? Escape(s) : ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
                sb.Append(Escape(key)).Append('\t').Append(type).Append('\t').Append(text).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
    }
}
