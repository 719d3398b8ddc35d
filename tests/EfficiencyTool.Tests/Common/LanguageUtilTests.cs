using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Xunit;

namespace EfficiencyTool.Tests.Common
{
    public class LanguageUtilTests
    {
        [Fact]
        public void TextsFollowTheChosenLanguage()
        {
            LanguageUtil.SetCurrentLanguage("zh-CN", false);
            Assert.Equal("zh-CN", LanguageUtil.GetValue(LanguageKey.language));
            Assert.Equal("zh-CN", LanguageUtil.CurLanuageCultureInfo.Name);

            LanguageUtil.SetCurrentLanguage("zh-TW", false);
            Assert.Equal("zh-TW", LanguageUtil.GetValue(LanguageKey.language));

            // A language that is not offered falls back to English.
            LanguageUtil.SetCurrentLanguage("fr-FR", false);
            Assert.Equal("en-US", LanguageUtil.GetCurrentLanguage());
            Assert.Equal("en-US", LanguageUtil.GetValue(LanguageKey.language));
        }
    }
}
