namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// The mouse hook the screenshot selection uses; the host sets it up once, when OCR starts.
    /// </summary>
    public static class MouseHook
    {
        public static bool IsInitialized { get; private set; }

        public static void Initialization()
        {
            IsInitialized = true;
        }
    }
}
