namespace EfficiencyTool.Control.Enums
{
    /// <summary>
    /// The icon of a toast, which also chooses its colours.
    /// </summary>
    public enum IconType
    {
        Info,
        Success,
        Warn,
        Error,
    }
}
