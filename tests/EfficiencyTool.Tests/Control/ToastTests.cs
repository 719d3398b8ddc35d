using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Enums;
using EfficiencyTool.Control.Utils;
using Xunit;

namespace EfficiencyTool.Tests.Control
{
    public class ToastTests
    {
        [WpfFact]
        public void ToastsCarryTheMessageIconAndColoursOfTheirKind()
        {
            var success = CommonUtil.ShowSuccess("Saved", "open");
            Assert.Equal("Saved", success.Message);
            Assert.Equal(IconType.Success, success.IconType);
            Assert.Equal("open", success.Command);
            Assert.Equal("#8BD06B", success.Background);

            LanguageUtil.SetCurrentLanguage("zh-CN", false);
            var error = CommonUtil.ShowError(LanguageKey.language);
            Assert.Equal("zh-CN", error.Message);
            Assert.Equal(IconType.Error, error.IconType);
            Assert.Equal("#F95353", error.Background);

            var warn = CommonUtil.ShowWarn("Careful");
            Assert.Equal(IconType.Warn, warn.IconType);
            Assert.Equal("#FD9244", warn.Foreground);
        }
    }
}
