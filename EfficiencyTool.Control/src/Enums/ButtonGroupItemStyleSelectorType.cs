namespace EfficiencyTool.Control.Enums
{
    /// <summary>
    /// How an item of a button group is drawn: a plain button or a toggle.
    /// </summary>
    public enum ButtonGroupItemStyleSelectorType
    {
        Button,
        ButtonToggle,
    }
}
