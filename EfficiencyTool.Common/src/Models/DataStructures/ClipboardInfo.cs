using System;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// One clipboard change: what it held and when (millisecond timestamp).
    /// </summary>
    public class ClipboardInfo
    {
        public ClipboardType Type { get; set; }

        public object Data { get; set; }

        public long Timestamp { get; set; } = DateTime.Now.ToTimestamp();
    }
}
