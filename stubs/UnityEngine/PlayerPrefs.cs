// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): settings kept in the file PlayerPrefs.txt
// under Application.DataRoot, one "key<TAB>value" a line, written on each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly object sLock = new object();
        static Dictionary<string, int> sValues;
        static string sFile;

        // Read again when the data root has moved.
        static Dictionary<string, int> Values
        {
            get
            {
                string file = Path.Combine(Application.DataRoot, "PlayerPrefs.txt");
                if (sValues != null && sFile == file) return sValues;
                sFile = file;
                sValues = new Dictionary<string, int>();
                if (!File.Exists(file)) return sValues;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    int tab = line.LastIndexOf('\t');
                    int v;
                    if (tab > 0 && int.TryParse(line.Substring(tab + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                        sValues[line.Substring(0, tab)] = v;
                }
                return sValues;
            }
        }

        /// <summary>
        /// Every call rewrites the whole file. Unity keeps changes in memory until PlayerPrefs.Save
        /// or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            lock (sLock)
            {
                Values[key] = value;
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, int> pair in sValues)
                    sb.Append(pair.Key.Replace('\t', ' ').Replace('\n', ' ')).Append('\t').Append(pair.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
                Directory.CreateDirectory(Path.GetDirectoryName(sFile));
                File.WriteAllText(sFile, sb.ToString(), Encoding.UTF8);
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            lock (sLock)
            {
                int v;
                return Values.TryGetValue(key, out v) ? v : defaultValue;
            }
        }
    }
}
