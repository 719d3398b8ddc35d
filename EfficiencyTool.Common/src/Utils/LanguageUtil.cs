using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DBs;
using Newtonsoft.Json;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// The texts of the screens. Each offered language has a table (Languages/&lt;name&gt;.json,
    /// built into this assembly) from LanguageKey member names to text; a key missing from the
    /// table reads as its own name. The chosen language is kept in Config under "Language".
    /// </summary>
    public class LanguageUtil
    {
        private const string LanguageConfigKey = "Language";
        private const string DefaultLanguage = "en-US";
        private static readonly string[] Languages = { "zh-CN", "zh-TW", DefaultLanguage };

        private static string _currentLanguage;
        private static Dictionary<string, string> _texts;

        public static CultureInfo CurLanuageCultureInfo => new CultureInfo(GetCurrentLanguage());

        public static string GetCurrentLanguage()
        {
            if (_currentLanguage == null)
            {
                string saved = null;
                try
                {
                    saved = new ConfigSqliteHelper().GetConfigByKey(LanguageConfigKey)?.Value;
                }
                catch (Exception e)
                {
                    LogUtil.Logger.Error(e.Message, e);
                }
                _currentLanguage = Languages.Contains(saved) ? saved : SystemLanguage();
            }
            return _currentLanguage;
        }

        /// <summary>
        /// Switches the texts to language (an offered culture name); save keeps the choice for the
        /// next start.
        /// </summary>
        public static void SetCurrentLanguage(string language, bool save)
        {
            if (!Languages.Contains(language))
            {
                language = DefaultLanguage;
            }
            _currentLanguage = language;
            _texts = LoadTexts(language);
            if (save)
            {
                new ConfigSqliteHelper().InsertOrReplace(new Config { Key = LanguageConfigKey, Value = language });
            }
        }

        public static string GetValue(LanguageKey key)
        {
            if (_texts == null)
            {
                _texts = LoadTexts(GetCurrentLanguage());
            }
            var name = key.ToString();
            return _texts.TryGetValue(name, out var text) ? text : name;
        }

        /// <summary>
        /// The text stored under name; a name missing from the table reads as itself.
        /// </summary>
        public static string GetValue(string name)
        {
            if (_texts == null)
            {
                _texts = LoadTexts(GetCurrentLanguage());
            }
            return _texts.TryGetValue(name, out var text) ? text : name;
        }

        private static string SystemLanguage()
        {
            var name = CultureInfo.CurrentUICulture.Name;
            if (Languages.Contains(name))
            {
                return name;
            }
            if (name.StartsWith("zh"))
            {
                return name.Contains("Hans") || name == "zh-SG" ? "zh-CN" : "zh-TW";
            }
            return DefaultLanguage;
        }

        private static Dictionary<string, string> LoadTexts(string language)
        {
            var assembly = typeof(LanguageUtil).Assembly;
            using (var stream = assembly.GetManifestResourceStream($"EfficiencyTool.Common.Languages.{language}.json"))
            using (var reader = new StreamReader(stream))
            {
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
            }
        }
    }
}
