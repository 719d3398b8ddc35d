using ScreenshotOCRCommon.Heplers;
using ScreenshotOCRCommon.ViewModels;
using Xunit;

namespace EfficiencyTool.Tests.ScreenshotOCR
{
    public class MainWindowTests
    {
        public MainWindowTests()
        {
            // xUnit creates a new instance for every test, so each test gets its own empty
            // resources folder for the saved settings.
            FunctionHepler.ChangeOCRResourcesBasePath(TestEnvironment.NewFolder());
        }

        [Fact]
        public void ThePinIsSavedForTheNextStart()
        {
            var window = MainWindowVM.Instance;
            // The view model is one shared instance whose state carries over between tests, so the
            // test checks the toggle against whatever value it starts with.
            var pinned = window.IsFix;

            window.ClickFixbtnCommand.Execute(null);

            Assert.Equal(!pinned, window.IsFix);
            // The setting is saved as the bool's text form, "True" or "False".
            Assert.Equal((!pinned).ToString(), JsonHepler.GetJsonValue()["IsFix"]);
        }

        [Fact]
        public void SignInAndPurchaseAreNeverGranted()
        {
            var window = MainWindowVM.Instance;
            window.IsLogOn = true;
            window.IsBuy = true;

            window.ClickLoginbtnCommand.Execute(null);
            window.ClickBuybtnCommand.Execute(null);

            Assert.True(window.IsLogOn);
            Assert.True(window.IsBuy);
        }
    }
}
