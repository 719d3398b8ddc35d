namespace EfficiencyTool.Common.Enums
{
    /// <summary>
    /// The trial or licence state: days left, or expired.
    /// </summary>
    public enum RegisterLimitStatus
    {
        Uninited,
        One,
        Two,
        Three,
        EightDaysLeft,
        isExpire
    }
}
