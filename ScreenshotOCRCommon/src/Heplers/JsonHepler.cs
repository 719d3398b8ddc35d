using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// The OCR part's saved choices (Config.json in the OCR folder). A key not yet saved reads its
    /// default from the Config.json shipped with this part.
    /// </summary>
    public static class JsonHepler
    {
        /// <summary>
        /// Guards both reading and writing. C# locks are re-entrant, so ChangeJson can call
        /// GetJsonValue while holding it.
        /// </summary>
        private static readonly object _lock = new object();

        private static string ConfigPath => Path.Combine(FunctionHepler.CurrentOCRFilePath, "Config.json");

        public static Dictionary<string, object> GetJsonValue()
        {
            lock (_lock)
            {
                // Starts from the shipped defaults, and every saved key overrides its default.
                // Saved keys that have no default are kept as well.
                var values = Defaults();
                if (File.Exists(ConfigPath))
                {
                    // An empty file deserialises to null and counts as no saved keys.
                    var saved = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(ConfigPath));
                    foreach (var item in saved ?? new Dictionary<string, object>())
                    {
                        values[item.Key] = item.Value;
                    }
                }
                return values;
            }
        }

        public static void ChangeJson(string key, string value)
        {
            lock (_lock)
            {
                // The whole merged set is written back, so the defaults read now are saved along
                // with the change.
                var values = GetJsonValue();
                values[key] = value;
                // The OCR folder may not exist yet.
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
                File.WriteAllText(ConfigPath, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }

        private static Dictionary<string, object> Defaults()
        {
            // Defaults are read on every call. The name must match the embedded resource;
            // otherwise the stream is null and StreamReader throws.
            using (var stream = typeof(JsonHepler).Assembly.GetManifestResourceStream("ScreenshotOCRCommon.Resources.Config.json"))
            using (var reader = new StreamReader(stream))
            {
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(reader.ReadToEnd());
            }
        }
    }
}
