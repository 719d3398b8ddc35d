namespace EfficiencyTool.Common.Models.Constants
{
    /// <summary>
    /// Report categories.
    /// </summary>
    public static class SendActionKey
    {
        public const string Set_Up = "Set_Up";
    }
}
