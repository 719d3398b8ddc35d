using System.Collections.Generic;
using ScreenshotOCRCommon.Enum;
using ScreenshotOCRCommon.Heplers;
using ScreenshotOCRCommon.ViewModels;
using Xunit;

namespace EfficiencyTool.Tests.ScreenshotOCR
{
    public class MainWindowTests
    {
        public MainWindowTests()
        {
            FunctionHepler.ChangeOCRResourcesBasePath(TestEnvironment.NewFolder());
        }

        [Fact]
        public void ThePinIsSavedForTheNextStart()
        {
            var window = MainWindowVM.Instance;
            var pinned = window.IsFix;

            window.ClickFixbtnCommand.Execute(null);

            Assert.Equal(!pinned, window.IsFix);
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

        [Fact]
        public void RecognitionWithoutAnEngineEndsInTheFailureStateWithNoText()
        {
            var states = new List<OCRState>();
            var texts = new List<string>();
            FunctionHepler.ChangeOCRState onState = states.Add;
            FunctionHepler.OCRSuccess onText = texts.Add;
            FunctionHepler.ChangeOCRstate += onState;
            FunctionHepler.OCRsuccess += onText;
            try
            {
                var text = FunctionHepler.MainDoRecognition("en", FunctionHepler.ScreenShotimgPath);

                Assert.Null(text);
                Assert.Equal(new[] { OCRState.Start, OCRState.Fail }, states.ToArray());
                Assert.Empty(texts);
                Assert.Equal(OCRState.Fail, MainWindowVM.Instance.OCRState);
            }
            finally
            {
                FunctionHepler.ChangeOCRstate -= onState;
                FunctionHepler.OCRsuccess -= onText;
            }
        }
    }
}
