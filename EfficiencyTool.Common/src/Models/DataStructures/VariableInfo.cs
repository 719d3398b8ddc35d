using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// A step's variable; Type names the field of the step it fills.
    /// </summary>
    public class VariableInfo : VariableInfoBase
    {
        public LanguageKey Type { get; set; }
    }
}
