namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// The steps of the default Screenshot action. They ship only in the hidden resources, so none
    /// are given here: the seeded action is stored without steps.
    /// </summary>
    public static class ScreenshotActionUtil
    {
        public static string GetScreenshotActionJson() => null;

        public static string GetVaribales() => null;
    }
}
