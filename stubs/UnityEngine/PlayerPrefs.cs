// Stand-in for UnityEngine.PlayerPrefs: int and string values by key, kept in playerprefs.json in
// the data folder (loaded at first use and at Host.Reset, written by Save, Application.Quit and
// Host.SavePrefs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Every accessor takes this lock, so any thread may call it, unlike Unity, which throws
        /// when PlayerPrefs is used off the main thread.
        /// </summary>
        private static readonly object Gate = new object();
        private static Dictionary<string, object> values;

        private static string FilePath
        {
            // Values are kept in one JSON file in the data folder, unlike Unity, which uses
            // platform storage such as the registry on Windows or a plist on macOS.
            get { return Path.Combine(StandInRuntime.DataDir, "playerprefs.json"); }
        }

        /// <summary>0 when the key is missing or holds another kind of value.</summary>
        public static int GetInt(string key)
        {
            lock (Gate)
            {
                object value;
                return Values.TryGetValue(key, out value) && value is int i ? i : 0;
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (Gate)
            {
                Values[key] = value;
            }
        }

        /// <summary>"" when the key is missing or holds another kind of value.</summary>
        public static string GetString(string key)
        {
            lock (Gate)
            {
                object value;
                return Values.TryGetValue(key, out value) && value is string s ? s : "";
            }
        }

        public static void SetString(string key, string value)
        {
            lock (Gate)
            {
                Values[key] = value ?? "";
            }
        }

        /// <summary>Writes every value to the file (through a temporary file, then a rename).</summary>
        public static void Save()
        {
            lock (Gate)
            {
                string path = FilePath;
                using (MemoryStream buffer = new MemoryStream())
                {
                    using (Utf8JsonWriter writer = new Utf8JsonWriter(buffer, new JsonWriterOptions { Indented = true }))
                    {
                        writer.WriteStartObject();
                        writer.WriteStartObject("ints");
                        foreach (KeyValuePair<string, object> pair in Values)
                        {
                            if (pair.Value is int i)
                            {
                                writer.WriteNumber(pair.Key, i);
                            }
                        }
                        writer.WriteEndObject();
                        writer.WriteStartObject("strings");
                        foreach (KeyValuePair<string, object> pair in Values)
                        {
                            if (pair.Value is string s)
                            {
                                writer.WriteString(pair.Key, s);
                            }
                        }
                        writer.WriteEndObject();
                        writer.WriteEndObject();
                    }
                    string temp = path + ".tmp";
                    File.WriteAllBytes(temp, buffer.ToArray());
                    File.Move(temp, path, true);
                }
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = Load();
                }
                return values;
            }
        }

        /// <summary>Drops the values in memory; the next use reads the file of the current data folder.</summary>
        internal static void Reload()
        {
            lock (Gate)
            {
                values = null;
            }
        }

        private static Dictionary<string, object> Load()
        {
            Dictionary<string, object> loaded = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path))
            {
                return loaded;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path, Encoding.UTF8)))
                {
                    JsonElement section;
                    if (doc.RootElement.TryGetProperty("ints", out section))
                    {
                        foreach (JsonProperty p in section.EnumerateObject())
                        {
                            loaded[p.Name] = p.Value.GetInt32();
                        }
                    }
                    if (doc.RootElement.TryGetProperty("strings", out section))
                    {
                        foreach (JsonProperty p in section.EnumerateObject())
                        {
                            loaded[p.Name] = p.Value.GetString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerPrefs: could not read " + path + ": " + e.Message);
            }
            return loaded;
        }
    }
}
