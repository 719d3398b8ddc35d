using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Controls;
using EfficiencyTool.Control.Enums;
using System.Threading.Tasks;
using ToastNotifications;
using ToastNotifications.Core;

namespace EfficiencyTool.Control.Extends
{
    /// <summary>
    /// Toasts on a window's own notifier; the task each returns gives the toast once it shows.
    /// </summary>
    public static class NotifierExtend
    {
        public static Task<NotificationBase> ShowSuccess(this Notifier notifier, string message, MessageOptions options = null)
        {
            return Show(notifier, message, IconType.Success, options);
        }

        public static Task<NotificationBase> ShowError(this Notifier notifier, string message, MessageOptions options = null)
        {
            return Show(notifier, message, IconType.Error, options);
        }

        /// <summary>
        /// The key is turned into text by LanguageUtil before the toast is made.
        /// </summary>
        public static Task<NotificationBase> ShowError(this Notifier notifier, LanguageKey key, MessageOptions options = null)
        {
            return Show(notifier, LanguageUtil.GetValue(key), IconType.Error, options);
        }

        /// <summary>
        /// The task completes only when the notifier runs the factory; until the toast is made, it
        /// stays pending.
        /// </summary>
        private static Task<NotificationBase> Show(Notifier notifier, string message, IconType iconType, MessageOptions options)
        {
            var shown = new TaskCompletionSource<NotificationBase>();
            // The factory can run later, so SetResult sits inside it and the task gives the very
            // instance shown.
            notifier.Notify(() =>
            {
                var notification = new CustomNotification(message, iconType, options);
                shown.SetResult(notification);
                return notification;
            });
            return shown.Task;
        }
    }
}
