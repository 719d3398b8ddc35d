using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.Variables;
using SQLite;

namespace EfficiencyTool.Common.Models.DBs
{
    /// <summary>
    /// One action slot: where it sits (ProcessName, Page, Index), how it shows, and its steps as
    /// JSON (Json = List&lt;ActionList&gt;, Variables = List&lt;VariableInfoBase&gt;).
    /// </summary>
    public class ActionInfo
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string ProcessName { get; set; }

        public int Page { get; set; }

        public int Index { get; set; }

        public string Title { get; set; }

        public string Icon { get; set; }

        public string Tip { get; set; }

        public ActionCategory Category { get; set; }

        public string Json { get; set; }

        public string Variables { get; set; }

        public string Hotkey { get; set; }

        /// <summary>
        /// JSON dictionary from ExtendedFieldType to a JSON string.
        /// </summary>
        public string ExtendedFields { get; set; }

        public string UserName { get; set; } = GlobalVariable.UserName;
    }
}
