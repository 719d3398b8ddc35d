namespace EfficiencyTool.Control.Enums
{
    /// <summary>
    /// A side of a control.
    /// </summary>
    public enum Position
    {
        Left,
        Top,
        Right,
        Bottom,
    }
}
