// Stands in for the Unity engine: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static readonly object s_Lock = new object();

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        // One entry a line: type letter, tab, key, tab, value; keys and strings escaped.
        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                try
                {
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            string[] p = line.Split('\t');
                            if (p.Length != 3) continue;
                            string key = Unescape(p[1]);
                            switch (p[0])
                            {
                                case "i": s_Values[key] = int.Parse(p[2], CultureInfo.InvariantCulture); break;
                                case "f": s_Values[key] = float.Parse(p[2], CultureInfo.InvariantCulture); break;
                                case "s": s_Values[key] = Unescape(p[2]); break;
                            }
                        }
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message); }
                return s_Values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every set and delete writes the whole file at once, whereas Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { lock (s_Lock) { Values[key] = value; Save(); } }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { lock (s_Lock) return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { lock (s_Lock) return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { lock (s_Lock) return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { lock (s_Lock) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (s_Lock) { if (Values.Remove(key)) Save(); } }
        public static void DeleteAll() { lock (s_Lock) { Values.Clear(); Save(); } }

        public static void Save()
        {
            lock (s_Lock)
            {
                if (s_Values == null) return;
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, object> kv in s_Values)
                {
                    string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                        : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value);
                    sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(v).Append('\n');
                }
                try
                {
                    string tmp = FilePath + ".tmp";
                    File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
                    File.Move(tmp, FilePath, true);
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not write " + FilePath + ": " + e.Message); }
            }
        }
    }
}
