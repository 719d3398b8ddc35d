using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// A variable of an action: a literal value, or a reference by Name to a run variable.
    /// </summary>
    public class VariableInfoBase
    {
        public VariableValueType ValueType { get; set; }

        public string Name { get; set; }

        public object Value { get; set; }

        public string Remark { get; set; }

        public bool IsUsedAsState { get; set; }
    }
}
