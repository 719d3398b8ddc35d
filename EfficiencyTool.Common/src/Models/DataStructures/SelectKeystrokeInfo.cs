using System.Collections.Generic;

namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// A key combination picked in the keystroke dialog: the modifiers and the other keys by name.
    /// Stored as JSON in the simulate-keys step.
    /// </summary>
    public class SelectKeystrokeInfo
    {
        public bool Ctrl { get; set; }

        public bool Shift { get; set; }

        public bool Alt { get; set; }

        public bool Win { get; set; }

        public List<string> Keys { get; set; } = new List<string>();
    }
}
