namespace EfficiencyTool.Common.Enums
{
    /// <summary>
    /// What a screenshot takes: a region the user drags, all screens, the main screen, a fixed
    /// area, a window (as seen, or drawn by itself), or the colour of one pixel.
    /// </summary>
    public enum ScreenshotType
    {
        SelectRegion,
        AllScreens,
        HomeScreen,
        FixedArea,
        WindowScreenVisibleContent,
        WindowSupportBackgroundDisplay,
        BarColoring,
    }
}
