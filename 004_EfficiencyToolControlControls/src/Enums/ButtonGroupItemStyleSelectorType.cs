namespace EfficiencyTool.Control.Enums
{
    /// <summary>
    /// How an item of a button group is drawn: a plain button or a toggle button.
    /// </summary>
    public enum ButtonGroupItemStyleSelectorType
    {
        Button,
        ButtonToggle
    }
}
