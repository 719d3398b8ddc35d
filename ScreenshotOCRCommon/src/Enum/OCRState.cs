namespace ScreenshotOCRCommon.Enum
{
    /// <summary>
    /// Where recognition stands: Start while it runs (or its model downloads), Success with text,
    /// Fail when no text came (the page offers to try again), NoConnection when the model could not
    /// be fetched.
    /// </summary>
    public enum OCRState
    {
        Start,
        Success,
        Fail,
        NoConnection,
    }
}
