namespace EfficiencyTool.Common.Models.Constants
{
    /// <summary>
    /// Message keys that ask a window to show a toast.
    /// </summary>
    public static class ShowToastKey
    {
        public const string ShowError = "ShowError";
    }
}
