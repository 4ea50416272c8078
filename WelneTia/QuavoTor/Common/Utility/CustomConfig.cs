/*
 * Keeps string settings in memory and writes the whole dictionary back as JSON after each change,
 * so the file follows the last set or delete.
 */
using System.Collections.Generic;
using System.IO;
using QuavoTor.Common.Serializer;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 本地用户配置：键值对保存在 JSON 文件中
    /// </summary>
    public class CustomConfig
    {
        private readonly string _file;
        private readonly Dictionary<string, string> _values;

        private CustomConfig(string file, Dictionary<string, string> values)
        {
            _file = file;
            _values = values;
        }

        public static CustomConfig LoadOrCreateFile(string file)
        {
            // A missing file and a null deserialization result both start an empty set; no file is
            // written until the first change.
            var values = File.Exists(file) ? JsonNetSerializer.DeserializeDictionary<string, string>(File.ReadAllText(file)) : null;
            return new CustomConfig(file, values ?? new Dictionary<string, string>());
        }

        public string GetConfigValue(string key)
        {
            return _values.TryGetValue(key, out var value) ? value : null;
        }

        public void AddOrSetConfigValue(string key, string value)
        {
            _values[key] = value;
            Save();
        }

        public void DeleteConfigKey(string key)
        {
            // Saves only when the key existed.
            if (_values.Remove(key))
            {
                Save();
            }
        }

        private void Save()
        {
            // Creates the folder first, so the first save works even when the folder is absent.
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, JsonNetSerializer.Serialize(_values));
        }
    }
}
