using System.IO;
using System.Linq;
using CommonRegister.Helpers;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.ViewModels.Windows;
using Stylet;
using Xunit;

namespace EfficiencyTool.Tests.App
{
    /// <summary>
    /// Sign-in and licence (a stand-in that refuses), the expiry reminder, about and the first-run
    /// wizard.
    /// </summary>
    public class AccountTests
    {
        public AccountTests()
        {
            // Each test starts as a new user whose slots are all empty, so the slots used here
            // hold nothing from other tests.
            AppSession.NewPanel();
        }

        [Fact]
        public void SignInFromThePanelTheWizardAndTheReminderIsRefused()
        {
            // The user type and the refusal counter are shared by every test, so they are read
            // first and compared against what they were.
            var userType = GlobalVariable.UserType;
            var refused = RegisterWithoutWrapperHelper.RefusedCount;

            AppSession.Main.UserCmd();
            var wizard = new FirstViewModel();
            wizard.LoginCmd();
            Assert.Equal(ScreenState.Closed, wizard.ScreenState);
            new ExpirationReminderViewModel(false, RegisterLimitStatus.Two).RegisterCmd();

            // Three sign-in paths are tried: the panel, the wizard and the reminder. Each adds one
            // refusal in the background, so the counter grows by exactly 3.
            Assert.True(AppSession.WaitFor(() => RegisterWithoutWrapperHelper.RefusedCount == refused + 3));
            Assert.False(RegisterWithoutWrapperHelper.IsRegisted);
            Assert.Equal(userType, GlobalVariable.UserType);
            Assert.False(GlobalVariable.IsShowRegister);
        }

        [Fact]
        public void TheTrialStatusLetsAnActionRunWithoutAReminder()
        {
            var slot = AppSession.Slot(1, 8);
            var file = Path.Combine(TestEnvironment.NewFolder(), "trial.txt");
            AppSession.Fill(slot, "Trial", ActionCategory.Contextual, AppSession.WriteFile(file, "ran"));

            AppSession.Main.ExcuteActionCmd(slot);

            Assert.True(AppSession.WaitFor(() => File.Exists(file)));
            Assert.Null(AppSession.Main.ExpirationReminder);
            Assert.DoesNotContain(AppSession.WindowManager.Shown, x => x is ExpirationReminderViewModel);
        }

        [Fact]
        public void AboutShowsTheVersionAndTheWizardPagesOnAndBack()
        {
            AppSession.Main.OpenAboutWindowCmd();
            var about = (AboutViewModel)AppSession.WindowManager.Shown.Last();
            Assert.EndsWith("1.2.3", about.Version);

            var wizard = new FirstViewModel();
            wizard.NextStepCmd();
            wizard.NextStepCmd();
            wizard.BackCmd();
            // Two steps on and one back land on page 2.
            Assert.Equal(2, wizard.Page);
            wizard.FinishedCmd();
            Assert.Equal(ScreenState.Closed, wizard.ScreenState);
        }
    }
}
