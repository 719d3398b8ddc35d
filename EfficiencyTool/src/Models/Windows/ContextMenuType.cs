namespace EfficiencyTool.Models.Windows
{
    /// <summary>
    /// A context-menu line: a command or a divider.
    /// </summary>
    public enum ContextMenuType
    {
        Item,
        Divider
    }
}
