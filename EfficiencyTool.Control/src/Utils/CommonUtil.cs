using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Controls;
using EfficiencyTool.Control.Enums;
using Stylet;
using System.Threading.Tasks;
using ToastNotifications;
using ToastNotifications.Core;

namespace EfficiencyTool.Control.Utils
{
    /// <summary>
    /// The program-wide toasts, shown in the bottom-right corner of the screen. Each toast is made
    /// on the UI thread; the task a Show method returns gives it once it shows.
    /// </summary>
    public static class CommonUtil
    {
        private static readonly object _lock = new object();
        private static Notifier _notifier;

        /// <summary>
        /// The program-wide notifier, made on the UI thread at first use.
        /// </summary>
        public static Notifier Notifier
        {
            get
            {
                lock (_lock)
                {
                    if (_notifier == null)
                    {
                        Execute.OnUIThreadSync(() => _notifier = new Notifier(cfg =>
                        {
                            cfg.Corner = Corner.BottomRight;
                            cfg.MaximumNotificationCount = 5;
                        }));
                    }
                    return _notifier;
                }
            }
        }

        public static Task<NotificationBase> ShowSuccess(string message, string command = null)
        {
            return Show(message, IconType.Success, command);
        }

        public static Task<NotificationBase> ShowSuccess(LanguageKey key, string command = null)
        {
            return Show(LanguageUtil.GetValue(key), IconType.Success, command);
        }

        public static Task<NotificationBase> ShowError(string message, string command = null)
        {
            return Show(message, IconType.Error, command);
        }

        public static Task<NotificationBase> ShowError(LanguageKey key, string command = null)
        {
            return Show(LanguageUtil.GetValue(key), IconType.Error, command);
        }

        public static Task<NotificationBase> ShowWarn(LanguageKey key, string command = null)
        {
            return Show(LanguageUtil.GetValue(key), IconType.Warn, command);
        }

        public static Task<NotificationBase> ShowInfo(string message, string command = null)
        {
            return Show(message, IconType.Info, command);
        }

        /// <summary>
        /// The text of key, cut to 12 characters with an ellipsis when longer.
        /// </summary>
        public static string GetAbbreviation(LanguageKey key)
        {
            var text = LanguageUtil.GetValue(key) ?? string.Empty;
            return text.Length > 12 ? text.Substring(0, 12) + "…" : text;
        }

        /// <summary>
        /// Closes the toasts at exit; a later toast makes a new notifier.
        /// </summary>
        public static void NotifierDispose()
        {
            lock (_lock)
            {
                _notifier?.Dispose();
                _notifier = null;
            }
        }

        private static Task<NotificationBase> Show(string message, IconType iconType, string command)
        {
            var shown = new TaskCompletionSource<NotificationBase>();
            Notifier.Notify(() =>
            {
                var notification = new CustomGlobalNotification(message, iconType, command);
                shown.SetResult(notification);
                return notification;
            });
            return shown.Task;
        }

        /// <summary>
        /// Full-width punctuation turned into ASCII (StringExtend.ToEnSymbol).
        /// </summary>
        public static string ToEnSymbol(string text)
        {
            return EfficiencyTool.Common.Extends.StringExtend.ToEnSymbol(text);
        }

        /// <summary>
        /// Whether the Visual C++ runtime the OCR engine needs is installed; when it is not and
        /// showTip is set, an error toast says so.
        /// </summary>
        public static bool CheckVCLib(bool showTip)
        {
            var system = System.Environment.SystemDirectory;
            var installed = !string.IsNullOrEmpty(system)
                            && System.IO.File.Exists(System.IO.Path.Combine(system, "vcruntime140.dll"))
                            && System.IO.File.Exists(System.IO.Path.Combine(system, "msvcp140.dll"));
            if (!installed && showTip)
            {
                ShowError(LanguageKey.CannotUse);
            }
            return installed;
        }
    }
}
