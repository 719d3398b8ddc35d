namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// Log lines of the model set-up (download and unpacking).
    /// </summary>
    public static class InitHelper
    {
        public static void WriteLog(string message)
        {
            OCRLogHelper.WriteLog("Init: " + message);
        }
    }
}
