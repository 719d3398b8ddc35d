using EfficiencyTool.Common.Utils;

namespace EfficiencyTool
{
    /// <summary>
    /// Message texts in the current language.
    /// </summary>
    public static class StringResources
    {
        public static LanguageTexts Language { get; } = new LanguageTexts();

        public class LanguageTexts
        {
            /// <summary>
            /// Each read calls LanguageUtil.GetValue with the property's own name as the key, so
            /// renaming a property changes its key.
            /// </summary>
            public string PluginMissing => LanguageUtil.GetValue(nameof(PluginMissing));

            public string StatusEdit => LanguageUtil.GetValue(nameof(StatusEdit));

            public string StatusCreate => LanguageUtil.GetValue(nameof(StatusCreate));
        }
    }
}
