// Stand-in for UnityEngine's Application, Screen, PlayerPrefs (a file under GAME_DATA), Debug, LayerMask and inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".snakegame-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string dataPath { get { var p = Path.Combine(persistentDataPath, "Data"); Directory.CreateDirectory(p); return p; } }
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void Quit() => Engine.Quit = true;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, (char type, string value)> prefs = new SortedDictionary<string, (char, string)>(StringComparer.Ordinal);
        static bool ready;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static CultureInfo Inv => CultureInfo.InvariantCulture;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i', out var v) ? int.Parse(v, Inv) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f', out var v) ? float.Parse(v, Inv) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's', out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(Inv));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", Inv));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static bool HasKey(string key) { Load(false); return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Load(false); if (prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Load(false); prefs.Clear(); Save(); }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in prefs) sb.Append(Esc(kv.Key)).Append('\t').Append(kv.Value.type).Append('\t').Append(Esc(kv.Value.value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }

        static bool Get(string key, char type, out string v)
        {
            Load(false);
            v = null;
            if (!prefs.TryGetValue(key, out var e) || e.type != type) return false;
            v = e.value;
            return true;
        }
        static void Set(string key, char type, string v) { Load(false); prefs[key] = (type, v); Save(); }

        internal static void Load(bool force = true)
        {
            if (ready && !force) return;
            ready = true;
            prefs.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var f = line.Split('\t');
                if (f.Length == 3 && f[1].Length == 1) prefs[Unesc(f[0])] = (f[1][0], Unesc(f[2]));
            }
        }
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Engine.Out.WriteLine("Warning: " + (message ?? "Null"));
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + (message ?? "Null"));
        public static void LogException(Exception exception) => Engine.Log(exception);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] ?? "" : "";
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
}
