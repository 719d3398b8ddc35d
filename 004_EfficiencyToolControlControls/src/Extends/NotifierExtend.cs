using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Controls;
using EfficiencyTool.Control.Enums;
using ToastNotifications;
using ToastNotifications.Core;

namespace EfficiencyTool.Control.Extends
{
    /// <summary>
    /// Toasts on a window's own notifier; each returns the toast it queued.
    /// </summary>
    public static class NotifierExtend
    {
        public static CustomNotification ShowSuccess(this Notifier notifier, string message, MessageOptions options = null)
        {
            return Show(notifier, message, IconType.Success, options);
        }

        public static CustomNotification ShowSuccess(this Notifier notifier, LanguageKey key, MessageOptions options = null)
        {
            return Show(notifier, LanguageUtil.GetValue(key), IconType.Success, options);
        }

        public static CustomNotification ShowError(this Notifier notifier, string message, MessageOptions options = null)
        {
            return Show(notifier, message, IconType.Error, options);
        }

        public static CustomNotification ShowError(this Notifier notifier, LanguageKey key, MessageOptions options = null)
        {
            return Show(notifier, LanguageUtil.GetValue(key), IconType.Error, options);
        }

        private static CustomNotification Show(Notifier notifier, string message, IconType iconType, MessageOptions options)
        {
            var notification = new CustomNotification(message, iconType, options);
            notifier.Notify(() => notification);
            return notification;
        }
    }
}
