using EfficiencyTool.Common.Models.Variables;

namespace EfficiencyTool.Common.Helpers
{
    /// <summary>
    /// The hotkey chords of the actions.
    /// </summary>
    public static class ListenerHelper
    {
        /// <summary>
        /// Switches the action's hotkey chord on or off and, unless keep, forgets it.
        /// </summary>
        public static void RemoveListenKey(string actionId, bool enabled, bool keep)
        {
            if (!GlobalVariable.ActionListener.TryGetValue(actionId, out var listener))
            {
                return;
            }
            listener.Enabled = enabled;
            if (!keep)
            {
                GlobalVariable.ActionListener.Remove(actionId);
            }
        }
    }
}
