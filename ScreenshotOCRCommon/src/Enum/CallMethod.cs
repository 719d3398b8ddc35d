namespace ScreenshotOCRCommon.Enum
{
    /// <summary>
    /// What asked for the recognition: the screenshot button or an action step.
    /// </summary>
    public enum CallMethod
    {
        ScreenShot,
        Action,
    }
}
