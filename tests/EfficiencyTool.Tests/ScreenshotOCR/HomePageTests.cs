using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ScreenshotOCRCommon.Enum;
using ScreenshotOCRCommon.Heplers;
using ScreenshotOCRCommon.Properties;
using ScreenshotOCRCommon.ViewModels;
using Xunit;

namespace EfficiencyTool.Tests.ScreenshotOCR
{
    public class HomePageTests
    {
        /// <summary>
        /// One folder serves both tests, set once for the class.
        /// </summary>
        private static readonly string OcrFolder = TestEnvironment.NewFolder();

        private static HomePageVM Page()
        {
            // Set before HomePageVM.Instance is read, so the page finds its OCR resources here.
            FunctionHepler.ChangeOCRResourcesBasePath(OcrFolder);
            var page = HomePageVM.Instance;
            // The page fills its lists in the background, so it is polled until ready.
            Until(() => page.ComboBoxOCRList != null && page.SelectedOCRFlag != null);
            return page;
        }

        private static void Until(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            // Checked once more, so a timeout fails with the condition false.
            Assert.True(condition());
        }

        [Fact]
        public void ChoosingALanguageDownloadsItsModelAndThenRecognises()
        {
            var page = Page();
            var body = new byte[] { 80, 75, 5, 6, 1, 2, 3 };
            var url = TestEnvironment.ServeOnce(body);
            Settings.Default.ModelDownloadUrl = url.Substring(0, url.Length - "file".Length);
            // Set to Success first, so the later Fail shows the state changed.
            page.OCRState = OCRState.Success;

            page.OCRSelectItemClickCommand.Execute("ja");

            Until(() => page.IsDownloadSuccess);
            Assert.Equal(body, File.ReadAllBytes(Path.Combine(OcrFolder, "RecModel", "ja.zip")));
            // The chosen language is saved in the JSON settings.
            Assert.Equal("ja", JsonHepler.GetJsonValue()["OCRSelectlanguage"]);
            // The stand-in engine recognises nothing: the page ends in the failure state, with no text.
            Until(() => page.OCRState == OCRState.Fail);
            Assert.Null(page.OCRResText);
        }

        [Fact]
        public void AFailedDownloadShowsTheRetryState()
        {
            var page = Page();
            // Binding port 0 picks a free port. Stopping right after leaves nothing listening
            // there, so the download is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Settings.Default.ModelDownloadUrl = $"http://127.0.0.1:{port}/";
            // Set true first, so the false below proves the failure reset it.
            page.IsDownloadSuccess = true;
            page.OCRState = OCRState.Success;

            page.OCRSelectItemClickCommand.Execute("ko");

            Until(() => page.OCRState == OCRState.Fail);
            Assert.False(page.IsDownloadSuccess);
            // A failed download leaves no model folder behind.
            Assert.False(Directory.Exists(Path.Combine(OcrFolder, "RecModel", "ko")));
        }
    }
}
