using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Common.Extends
{
    public static class LanguageKeyExtend
    {
        /// <summary>
        /// The key's text in the current language.
        /// </summary>
        public static string Translate(this LanguageKey key)
        {
            return LanguageUtil.GetValue(key);
        }
    }
}
