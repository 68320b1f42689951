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
        /// <summary>
        /// Always Android in this stub, whatever it runs on, while Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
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
        /// <summary>
        /// Checks only whether GAME_SERVER is set, while Unity reports the device's actual network
        /// state.
        /// </summary>
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void Quit() => Engine.Quit = true;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, while Unity gives the real screen size.
        /// </summary>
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
        public static string GetString(string key, string defaultValue = "") => Get(key, 's', out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(Inv));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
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
        /// <summary>
        /// Each set rewrites the whole file at once, where Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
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
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + (message ?? "Null"));
        public static void LogException(Exception exception) => Engine.Log(exception);
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>
        /// Only the built-in names are known, so a project-defined layer gives -1 here, unlike
        /// Unity.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Takes one required type, while Unity's RequireComponent also has forms naming two or
        /// three.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
