using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.ViewModels.UserControls;
using Xunit;

namespace EfficiencyTool.Tests.App
{
    /// <summary>
    /// The settings window's general and pop-up pages.
    /// </summary>
    public class SettingsTests
    {
        public SettingsTests()
        {
            // Starts the shared program so the tables and the hooks exist.
            _ = AppSession.Login;
        }

        [Fact]
        public void GeneralSettingsAreWrittenAndTheLanguageSwitches()
        {
            var general = new GeneralSetViewModel();
            // The page reads the stored settings in the background when it opens.
            Assert.True(AppSession.WaitFor(() => general.GeneralSet.Language == LanguageUtil.GetCurrentLanguage()));
            general.GeneralSet.ShowStartSuccess = true;
            general.SetConfigCmd(nameof(ConfigKey.ShowStartSuccess));
            Assert.Equal("True", new ConfigSqliteHelper().GetConfigByKey(ConfigKey.ShowStartSuccess).Value);

            try
            {
                // The first change is the list taking its value when the page opens.
                general.GeneralSet.Language = "zh-CN";
                // This first call is taken as the list's own opening change, so the language stays
                // en-US.
                general.LanguageChangedCmd();
                Assert.Equal("en-US", LanguageUtil.GetCurrentLanguage());
                general.LanguageChangedCmd();
                Assert.Equal("zh-CN", LanguageUtil.GetCurrentLanguage());
                // The panel's texts follow.
                Assert.Equal("动作库", AppSession.Login.Main.Main.ActionLibraryTip);
            }
            finally
            {
                // English is put back so later tests that check texts still match.
                LanguageUtil.SetCurrentLanguage("en-US", true);
            }
        }

        [Fact]
        public void TheMouseButtonsThatCallUpThePanelAreSaved()
        {
            var popUp = new PopUpViewModel();
            popUp.PopUp.MiddleDown = true;
            popUp.PopUp.X1Down = true;

            // Only X1Down is saved by name; the unchecked X2LongDown reads as False.
            popUp.MouseCheckCmd(nameof(ConfigKey.X1Down));

            Assert.Equal("True", new ConfigSqliteHelper().GetConfigByKey(ConfigKey.X1Down).Value);
            Assert.Equal("False", new ConfigSqliteHelper().GetConfigByKey(ConfigKey.X2LongDown).Value);
            Assert.True(ViewModelBase.X1Down);
        }

        [Fact]
        public void TheQuickLaunchKeyIsSavedAndListenedToUnlessAnActionUsesIt()
        {
            var helper = new ActionInfoSqliteHelper();
            // An action that holds F10 gives the quick-launch key something to clash with.
            var keyed = new ActionInfo { Id = System.Guid.NewGuid().ToString(), ProcessName = "other", Title = "Keyed", Hotkey = "F10" };
            helper.Insert(keyed);
            var popUp = new PopUpViewModel();

            popUp.PopUp.HotKey = "F11";
            popUp.LostFocusCmd();
            Assert.Equal("F11", new ConfigSqliteHelper().GetConfigByKey(ConfigKey.QuickLaunch).Value);
            Assert.Equal("F11", ViewModelBase.HotKey);
            Assert.True(GlobalVariable.Listener["F11"].Enabled);

            popUp.PopUp.HotKey = "F10";
            // F10 is refused because an action already uses it, so F11 stays.
            popUp.LostFocusCmd();
            Assert.Equal("F11", new ConfigSqliteHelper().GetConfigByKey(ConfigKey.QuickLaunch).Value);

            popUp.PopUp.HotKey = "Escape";
            // Escape is refused as well.
            popUp.LostFocusCmd();
            Assert.Equal("F11", new ConfigSqliteHelper().GetConfigByKey(ConfigKey.QuickLaunch).Value);
            // The F10 row is removed so its hotkey does not reach other tests.
            helper.DeleteActions(new System.Collections.Generic.List<ActionInfo> { keyed });
        }
    }
}
