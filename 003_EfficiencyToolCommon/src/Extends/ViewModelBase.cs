using System;
using System.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.GA;
using EfficiencyTool.Common.Utils;
using Stylet;
using ToastNotifications;

namespace EfficiencyTool.Common.Extends
{
    /// <summary>
    /// Base of the view models; the bootstrapper hands in the window manager and event aggregator.
    /// </summary>
    public partial class ViewModelBase : Screen
    {
        protected Notifier _notifier;

        public static IWindowManager WindowManger { get; set; }

        public static IEventAggregator EventAggregator { get; set; }

        public static bool IsAdmin { get; set; }

        /// <summary>
        /// The mouse position, in screen pixels, as the mouse hook last saw it.
        /// </summary>
        public static int X { get; set; }

        public static int Y { get; set; }

        /// <summary>
        /// The mouse buttons that call up the panel: a press or a long press of each.
        /// </summary>
        public static bool MiddleDown { get; set; }

        public static bool MiddleLongDown { get; set; }

        public static bool RightLongDown { get; set; }

        public static bool X1Down { get; set; }

        public static bool X1LongDown { get; set; }

        public static bool X2Down { get; set; }

        public static bool X2LongDown { get; set; }

        /// <summary>
        /// The QuickLaunch key that calls up the panel.
        /// </summary>
        public static string HotKey { get; set; }

        /// <summary>
        /// The handle of the window showing this view model.
        /// </summary>
        public IntPtr WindowHandle { get; set; }

        /// <summary>
        /// True while this view model's window has the keyboard focus.
        /// </summary>
        public bool IsFocused => (View as Window)?.IsKeyboardFocusWithin == true;

        /// <summary>
        /// Toasts shown over this view model's window.
        /// </summary>
        public Notifier Notifier => _notifier ?? (_notifier = GetNotifier(View));

        /// <summary>
        /// A notifier that shows its toasts over owner's window.
        /// </summary>
        public Notifier GetNotifier(object owner)
        {
            Notifier notifier = null;
            Execute.OnUIThreadSync(() => notifier = new Notifier(cfg =>
            {
                cfg.ParentWindow = owner as Window;
                cfg.Corner = Corner.BottomRight;
            }));
            return notifier;
        }

        public void ShowWindow(object viewModel)
        {
            Execute.OnUIThreadSync(() => WindowManger.ShowWindow(viewModel));
        }

        public bool? ShowDialog(object viewModel)
        {
            bool? result = null;
            Execute.OnUIThreadSync(() => result = WindowManger.ShowDialog(viewModel));
            return result;
        }

        public MessageBoxResult ShowMessageBox(string message, string caption = null, MessageBoxButton buttons = MessageBoxButton.OK,
            MessageBoxImage icon = MessageBoxImage.None)
        {
            var result = MessageBoxResult.None;
            Execute.OnUIThreadSync(() => result = WindowManger.ShowMessageBox(message, caption ?? string.Empty, buttons, icon));
            return result;
        }

        public MessageBoxResult ShowMessageBox(LanguageKey key, string caption = null, MessageBoxButton buttons = MessageBoxButton.OK,
            MessageBoxImage icon = MessageBoxImage.None)
        {
            return ShowMessageBox(LanguageUtil.GetValue(key), caption, buttons, icon);
        }

        /// <summary>
        /// Reports a use of the program (nothing is sent here).
        /// </summary>
        public void AsynSend(string category, string action, string label)
        {
            GAHelper.AsynSend(category, action, label);
        }

        /// <summary>
        /// Closes this view model's window; a dialog answers dialogResult.
        /// </summary>
        public void Close(bool? dialogResult)
        {
            RequestClose(dialogResult);
        }

        public void CloseCmd()
        {
            ClosedCmd();
        }

        /// <summary>
        /// Closes this view model's window; view models that clean up when they close do it here
        /// before calling the base.
        /// </summary>
        public virtual void ClosedCmd()
        {
            RequestClose();
        }
    }
}
