namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// Set-up by the host program.
    /// </summary>
    public static class OCRResourceDictionaryHelper
    {
        /// <summary>
        /// Hands in the log; with isWriteLog false nothing is written.
        /// </summary>
        public static void InitLogger(ILog log, bool isWriteLog)
        {
            OCRLogHelper.Logger = isWriteLog ? log : null;
        }
    }
}
