using System.Collections.Generic;

namespace EfficiencyTool.Common.Models.DBs
{
    /// <summary>
    /// What an action's state steps keep between runs: named states, the slot badge and the extra
    /// context-menu lines.
    /// </summary>
    public class StateAccessInfo
    {
        public Dictionary<string, string> States { get; set; } = new Dictionary<string, string>();

        public StateAccessLogoInfo Logo { get; set; }

        public string AttachMenu { get; set; }
    }

    public class StateAccessLogoInfo
    {
        public string Text { get; set; }

        public string Color { get; set; }

        public string FontColor { get; set; }

        public string Icon { get; set; }
    }

    public enum ExtendedFieldType
    {
        StateAccess
    }
}
