namespace EfficiencyTool.Common.Models.Constants
{
    /// <summary>
    /// Message keys the hotkey listener handles.
    /// </summary>
    public static class ListenerKey
    {
        public const string ListenerTriggered = "ListenerTriggered";

        public const string ListenerActionTriggered = "ListenerActionTriggered";
    }
}
