using System.Collections.Generic;

namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// The variables of one run, shared by all its steps.
    /// </summary>
    public class ExcuteActionBaseInfo
    {
        public List<VariableInfo> Variables { get; set; } = new List<VariableInfo>();
    }
}
