namespace EfficiencyTool.Models.Windows
{
    /// <summary>
    /// What is happening to an action slot: marked for copy or cut, open in an editor, or being
    /// filled from the action library.
    /// </summary>
    public enum ActionStatus
    {
        None,
        Copy,
        Shear,
        Edit,
        Create,
        Adding
    }
}
