using System.Collections.Generic;

namespace EfficiencyTool.Models.Windows
{
    /// <summary>
    /// An action as the library serves it at Url/v1/actions/id: its kind (ActionType as a number),
    /// name, parameters and sub-actions.
    /// </summary>
    public class ActionWithSubActions
    {
        public int ActionType { get; set; }

        public string ActionName { get; set; }

        public ActionParameters Parameters { get; set; } = new ActionParameters();

        public List<ActionWithSubActions> SubActions { get; set; } = new List<ActionWithSubActions>();
    }

    public class ActionParameters
    {
        /// <summary>
        /// An image action's picture: a web address or Base64.
        /// </summary>
        public string ImageData { get; set; }
    }
}
