using System.Collections.Generic;
using System.Linq;
using ScreenshotOCRCommon.Resources.language;

namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// The languages offered for recognition and translation: language flag to its name in the
    /// given screen language.
    /// </summary>
    public static class GetResourceFileHelper
    {
        public static Dictionary<string, string> GetOCRLanInfo(string language)
        {
            return Languages(language, "OCR_");
        }

        public static Dictionary<string, string> GetTranslateLanInfo(string language)
        {
            return Languages(language, "Tr_");
        }

        private static Dictionary<string, string> Languages(string language, string prefix)
        {
            return Lang.Table(language)
                .Where(x => x.Key.StartsWith(prefix))
                .ToDictionary(x => x.Key.Substring(prefix.Length), x => x.Value);
        }
    }
}
