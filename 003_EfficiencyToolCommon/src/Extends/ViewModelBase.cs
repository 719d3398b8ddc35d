using Stylet;

namespace EfficiencyTool.Common.Extends
{
    /// <summary>
    /// Base of the view models; the bootstrapper hands in the window manager and event aggregator.
    /// </summary>
    public class ViewModelBase : Screen
    {
        public static IWindowManager WindowManger { get; set; }

        public static IEventAggregator EventAggregator { get; set; }

        public static bool IsAdmin { get; set; }

        /// <summary>
        /// The mouse position when the panel was last called up.
        /// </summary>
        public static double X { get; set; }

        public static double Y { get; set; }
    }
}
