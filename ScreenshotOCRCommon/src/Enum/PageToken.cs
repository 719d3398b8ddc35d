namespace ScreenshotOCRCommon.Enum
{
    /// <summary>
    /// The pages the main window's frame shows.
    /// </summary>
    public enum PageToken
    {
        HomePage,
    }
}
