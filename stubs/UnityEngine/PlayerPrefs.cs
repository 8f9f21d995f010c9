// A plain stand-in for the Unity engine, written for this project: saved values, kept in PlayerPrefs.txt.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.txt";

        private static Dictionary<string, int> values = new Dictionary<string, int>();

        private static bool changed;

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            changed = true;
        }

        /// <summary>
        /// Reads the saved values, as a run of the game starts.
        /// </summary>
        internal static void load()
        {
            values = File.Exists(file)
                ? File.ReadLines(file).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                : new Dictionary<string, int>();
            changed = false;
        }

        /// <summary>
        /// Writes the values to the file if they changed.
        /// </summary>
        internal static void save()
        {
            if (changed)
            {
                File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value));
                changed = false;
            }
        }
    }
}
