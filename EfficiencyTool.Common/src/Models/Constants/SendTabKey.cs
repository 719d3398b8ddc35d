namespace EfficiencyTool.Common.Models.Constants
{
    /// <summary>
    /// Report actions of the Set_Up category.
    /// </summary>
    public static class SendTabKey
    {
        public const string Call_Out_Mouse = "Call_Out_Mouse";

        public const string Call_Out_Keyboard = "Call_Out_Keyboard";
    }
}
