// Stands in for the Unity engine API (UnityEngine): PlayerPrefs kept in a JSON file, Resources read from a folder.
// A plain stand-in: no rendering, physics or sound output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Typed key/value prefs in memory, written to PlayerPrefs.json in Folder by Save() only.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static string _folder = AppContext.BaseDirectory;
        private static Dictionary<string, object> _values = Read();

        /// <summary>The folder of the prefs file (default: the program's folder); setting it reloads from that folder's file.</summary>
        public static string Folder
        {
            get { return _folder; }
            set
            {
                _folder = value;
                Reload();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public static void DeleteAll()
        {
            _values.Clear();
        }

        /// <summary>Writes every pref to the file: {"int": {...}, "string": {...}}.</summary>
        public static void Save()
        {
            var file = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = _values.Where(p => p.Value is int).ToDictionary(p => p.Key, p => p.Value),
                ["string"] = _values.Where(p => p.Value is string).ToDictionary(p => p.Key, p => p.Value)
            };
            Directory.CreateDirectory(_folder);
            File.WriteAllText(Path.Combine(_folder, FileName), JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>Drops what is in memory and reads the file again.</summary>
        internal static void Reload()
        {
            _values = Read();
        }

        private static Dictionary<string, object> Read()
        {
            var values = new Dictionary<string, object>();
            string path = Path.Combine(_folder, FileName);
            if (!File.Exists(path))
            {
                return values;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty section in doc.RootElement.EnumerateObject())
                {
                    foreach (JsonProperty p in section.Value.EnumerateObject())
                    {
                        values[p.Name] = section.Name == "int" ? p.Value.GetInt32() : (object)p.Value.GetString();
                    }
                }
            }
            return values;
        }
    }

    /// <summary>
    /// Assets of the Resources folder beside the program: a .json or .txt file is a TextAsset named by its file name.
    /// </summary>
    public static class Resources
    {
        /// <summary>The Resources folder (default: "Resources" in the program's folder).</summary>
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        /// <summary>The file path.json / path.txt, then every file in the folder path (and below), of the given type.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(Folder, path);
            var files = new List<string>();
            foreach (string extension in new[] { ".json", ".txt" })
            {
                if (File.Exists(full + extension))
                {
                    files.Add(full + extension);
                }
            }
            if (Directory.Exists(full))
            {
                files.AddRange(Directory.GetFiles(full, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal));
            }
            var assets = new List<Object>();
            foreach (string file in files)
            {
                string extension = Path.GetExtension(file);
                if (extension == ".json" || extension == ".txt")
                {
                    var asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
                    if (systemTypeInstance.IsInstanceOfType(asset))
                    {
                        assets.Add(asset);
                    }
                }
            }
            return assets.ToArray();
        }
    }
}
