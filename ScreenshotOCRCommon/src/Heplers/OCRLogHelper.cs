using System;

namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// Writes the OCR part's log lines to the log the host handed in; without one, nowhere.
    /// </summary>
    public static class OCRLogHelper
    {
        public static ILog Logger { get; set; }

        public static void WriteLog(string message)
        {
            Logger?.WriteLog(message);
        }

        public static void WriteErrorLog(string message)
        {
            Logger?.WriteLog("Error: " + message);
        }
    }
}
