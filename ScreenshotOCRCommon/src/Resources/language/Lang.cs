using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace ScreenshotOCRCommon.Resources.language
{
    /// <summary>
    /// The OCR part's texts, one table per offered language (Resources/language/&lt;name&gt;.json);
    /// an unknown language reads the English table, and a missing key reads as itself.
    /// </summary>
    public static class Lang
    {
        private const string DefaultLanguage = "en-US";
        private static readonly Dictionary<string, Dictionary<string, string>> _tables = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// The language of the texts, a culture name.
        /// </summary>
        public static string CurrentLanguage { get; set; } = DefaultLanguage;

        public static string GetString(string key)
        {
            return Table(CurrentLanguage).TryGetValue(key, out var text) ? text : key;
        }

        public static Dictionary<string, string> Table(string language)
        {
            lock (_tables)
            {
                if (!_tables.TryGetValue(language ?? DefaultLanguage, out var table))
                {
                    var stream = typeof(Lang).Assembly.GetManifestResourceStream($"ScreenshotOCRCommon.Resources.language.{language}.json");
                    if (stream == null)
                    {
                        return language == DefaultLanguage ? new Dictionary<string, string>() : Table(DefaultLanguage);
                    }
                    using (var reader = new StreamReader(stream))
                    {
                        table = JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
                    }
                    _tables[language] = table;
                }
                return table;
            }
        }
    }
}
