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
            // A line of the panel's context menu.
            LanguageUtil.SetCurrentLanguage("zh-CN", false);
            Assert.Equal("创建组合动作", LanguageUtil.GetValue(LanguageKey.CreatingCompoundCommands));
            Assert.Equal("zh-CN", LanguageUtil.CurLanuageCultureInfo.Name);
            // The title of the dialog that runs a command.
            Assert.Equal("命令", LanguageUtil.GetValue(LanguageKey.Command));

            LanguageUtil.SetCurrentLanguage("zh-TW", false);
            Assert.Equal("建立組合動作", LanguageUtil.GetValue(LanguageKey.CreatingCompoundCommands));
            Assert.Equal("命令", LanguageUtil.GetValue(LanguageKey.Command));

            // A language that is not offered falls back to English.
            LanguageUtil.SetCurrentLanguage("fr-FR", false);
            Assert.Equal("en-US", LanguageUtil.GetCurrentLanguage());
            Assert.Equal("Create a compound action", LanguageUtil.GetValue(LanguageKey.CreatingCompoundCommands));
            Assert.Equal("Command", LanguageUtil.GetValue(LanguageKey.Command));
        }
    }
}
