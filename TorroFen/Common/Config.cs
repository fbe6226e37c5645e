/*
 * The client's local key-value settings, kept as JSON in config.json inside the folder given to
 * the constructor. Set changes only memory; Save writes the file, creating the folder if needed.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace TorroFen.Common
{
    internal class Config
    {
        private readonly string _file;

        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        internal Config(string folder)
        {
            _file = Path.Combine(folder, "config.json");
            if (File.Exists(_file))
            {
                _values = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_file)) ?? _values;
            }
        }

        /// <summary>
        /// Null for a key that was never set.
        /// </summary>
        internal string? Get(string key)
        {
            return _values.TryGetValue(key, out var value) ? value : null;
        }

        internal void Set(string key, string value)
        {
            _values[key] = value;
        }

        internal void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file)!);
            File.WriteAllText(_file, JsonConvert.SerializeObject(_values, Formatting.Indented));
        }
    }
}
