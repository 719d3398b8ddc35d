using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// One recorded keyboard or mouse event, replayed in order.
    /// </summary>
    public class KeyboardMouseOperateInfo
    {
        /// <summary>
        /// KeyDown, KeyUp, MouseDown, MouseUp, MouseMove or Wheel.
        /// </summary>
        public string Operate { get; set; }

        /// <summary>
        /// The key code or mouse button name.
        /// </summary>
        public string Key { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        /// <summary>
        /// Milliseconds since the previous event.
        /// </summary>
        public int Delay { get; set; }
    }
}
