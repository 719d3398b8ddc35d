using System.Collections.Generic;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// One stored step: its type, the branch it belongs to, its variables and, for containers,
    /// its child steps. Stored as JSON through JsonUtil.
    /// </summary>
    public class ActionList
    {
        public ActionType? ActionType { get; set; }

        /// <summary>
        /// The branch this step belongs to inside an If/IfElse.
        /// </summary>
        public LanguageKey VariableType { get; set; }

        public List<VariableInfo> InputVariables { get; set; } = new List<VariableInfo>();

        public List<VariableInfo> OutputVariables { get; set; } = new List<VariableInfo>();

        public List<ActionList> AtionSteps { get; set; } = new List<ActionList>();
    }
}
