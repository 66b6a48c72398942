// Stand-in for UnityEngine.PlayerPrefs: small saved settings (int, float, string by key), kept in
// the JSON file PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly object sync = new object();
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        static Store store;
        static string storePath;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        /// <summary>The values of the current data folder, read from its file on first use.</summary>
        static Store Current
        {
            get
            {
                string path = FilePath;
                if (store == null || storePath != path)
                {
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) : new Store();
                    storePath = path;
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            // Calls from any thread are served under this lock, while Unity allows PlayerPrefs
            // only on the main thread.
            lock (sync)
            {
                int value;
                return Current.ints.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            lock (sync)
            {
                float value;
                return Current.floats.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            lock (sync)
            {
                string value;
                return Current.strings.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (sync)
            {
                Remove(key);
                Current.ints[key] = value;
                // Every set writes the file at once here, while Unity keeps changes in memory
                // until Save or quit.
                Write();
            }
        }

        public static void SetFloat(string key, float value)
        {
            lock (sync)
            {
                Remove(key);
                Current.floats[key] = value;
                Write();
            }
        }

        public static void SetString(string key, string value)
        {
            lock (sync)
            {
                Remove(key);
                Current.strings[key] = value;
                Write();
            }
        }

        public static bool HasKey(string key)
        {
            lock (sync)
            {
                Store s = Current;
                return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
            }
        }

        /// <summary>Writes the values to their file (every change is written at once as well).</summary>
        public static void Save()
        {
            lock (sync)
            {
                Write();
            }
        }

        // a key holds one value of one type
        static void Remove(string key)
        {
            Store s = Current;
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
        }

        static void Write()
        {
            File.WriteAllText(storePath, JsonSerializer.Serialize(Current, options));
        }
    }
}
