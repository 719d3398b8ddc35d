namespace EfficiencyTool.Common.Enums
{
    /// <summary>
    /// Settings reported under the Set_Up category.
    /// </summary>
    public enum Function
    {
        Call_Out_Mouse,
        Call_Out_Keyboard,
        Auto_Start,
        Update_Reminder,
        Select_Language
    }
}
