namespace ScreenshotOCRCommon.Enum
{
    /// <summary>
    /// Where translation stands; None before the first one.
    /// </summary>
    public enum TranslateState
    {
        None,
        Start,
        Success,
        Fail,
        NoConnection,
    }
}
