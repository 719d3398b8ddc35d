namespace EfficiencyTool.Common.Enums
{
    /// <summary>
    /// Values follow declaration order, so inserting a member renumbers the later ones.
    /// </summary>
    public enum ActionCategory
    {
        Base,
        Custom,
        Constitute,
        Contextual,
        Embellish,
        Set_Up,
        Tool_Function,
        闭环动作
    }
}
