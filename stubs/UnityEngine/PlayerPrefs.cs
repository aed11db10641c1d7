// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): key/value settings kept in the file
// PlayerPrefs.txt under Application.DataRoot, one "kind<TAB>key<TAB>value" a line, written on each
// change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> sValues;
        static string sFile;
        static readonly object sLock = new object();

        static Dictionary<string, object> Values
        {
            get
            {
                string file = Path.Combine(Application.DataRoot, "PlayerPrefs.txt");
                if (sValues != null && sFile == file) return sValues;
                sFile = file;
                sValues = new Dictionary<string, object>();
                if (!File.Exists(file)) return sValues;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string v = parts[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
                    if (parts[0] == "i") sValues[parts[1]] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (parts[0] == "f") sValues[parts[1]] = float.Parse(v, CultureInfo.InvariantCulture);
                    else sValues[parts[1]] = v;
                }
                return sValues;
            }
        }

        static void Put(string key, object value)
        {
            lock (sLock)
            {
                Values[key] = value;
                Save();
            }
        }

        static object Get(string key)
        {
            lock (sLock)
            {
                object v;
                return Values.TryGetValue(key, out v) ? v : null;
            }
        }

        public static void SetInt(string key, int value) { Put(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            object v = Get(key);
            return v is int ? (int)v : defaultValue;
        }

        public static void SetFloat(string key, float value) { Put(key, value); }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            object v = Get(key);
            return v is float ? (float)v : defaultValue;
        }

        public static void SetString(string key, string value) { Put(key, value ?? ""); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key) as string;
            return v ?? defaultValue;
        }

        public static bool HasKey(string key) { return Get(key) != null; }

        public static void DeleteKey(string key)
        {
            lock (sLock)
            {
                if (Values.Remove(key)) Save();
            }
        }

        public static void DeleteAll()
        {
            lock (sLock)
            {
                Values.Clear();
                Save();
            }
        }

        public static void Save()
        {
            lock (sLock)
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, object> pair in Values)
                {
                    string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                    string v = Convert.ToString(pair.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
                    sb.Append(kind).Append('\t').Append(pair.Key.Replace("\t", " ").Replace("\n", " ")).Append('\t').Append(v).Append('\n');
                }
                Directory.CreateDirectory(Path.GetDirectoryName(sFile));
                File.WriteAllText(sFile, sb.ToString(), Encoding.UTF8);
            }
        }
    }
}
