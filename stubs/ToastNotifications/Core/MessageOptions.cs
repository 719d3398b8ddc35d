// Stand-in for the ToastNotifications library (not served by NuGet here): the members this project calls.
using System;

namespace ToastNotifications.Core
{
    /// <summary>
    /// Per-message options: the text size, whether the toast stays while the mouse is over it, and
    /// what a click on it does.
    /// </summary>
    public class MessageOptions
    {
        public double? FontSize { get; set; }

        public bool FreezeOnMouseEnter { get; set; } = true;

        public Action<NotificationBase> NotificationClickAction { get; set; }

        public object Tag { get; set; }
    }
}
