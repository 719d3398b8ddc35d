// Stand-in for the ToastNotifications library (not served by NuGet here): the members this project calls.
using System;
using System.Windows.Threading;

namespace ToastNotifications
{
    public enum Corner
    {
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft,
    }

    /// <summary>
    /// Where and how long toasts show. Without a parent window they stand in a corner of the work
    /// area; with one, in that corner of the window.
    /// </summary>
    public class NotifierConfiguration
    {
        public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Gives the WPF window the toasts stand over, or an element in it; asked when a toast
        /// shows. Null, or giving null, for the screen.
        /// </summary>
        public Func<object> Parent { get; set; }

        public Corner Corner { get; set; } = Corner.BottomRight;

        public double OffsetX { get; set; } = 10;

        public double OffsetY { get; set; } = 10;

        public TimeSpan Lifetime { get; set; } = TimeSpan.FromSeconds(3);

        public int MaximumNotificationCount { get; set; } = 5;
    }
}
