using System;
using System.Threading.Tasks;
using System.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.GA;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.Common.Extends
{
    /// <summary>
    /// Base of the view models; the bootstrapper hands in the window manager and event aggregator.
    /// </summary>
    public partial class ViewModelBase : Screen
    {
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
        /// True while this view model's view (a window or a panel inside one) has the keyboard focus.
        /// </summary>
        public bool IsFocused => (View as UIElement)?.IsKeyboardFocusWithin == true;

        /// <summary>
        /// Closes this view model's window.
        /// </summary>
        public new void Close()
        {
            Close(null);
        }

        /// <summary>
        /// Closes this view model's dialog with the given result. A view model that was never
        /// shown has no window and is closed as a screen.
        /// </summary>
        public void Close(bool? dialogResult)
        {
            if (ScreenState == ScreenState.Initial)
            {
                base.Close();
                return;
            }
            RequestClose(dialogResult);
        }

        public void CloseCmd()
        {
            RequestClose();
        }

        public bool? ShowDialog(object viewModel)
        {
            bool? result = null;
            Execute.OnUIThreadSync(() => result = WindowManger.ShowDialog(viewModel));
            return result;
        }

        public void ShowWindow(object viewModel)
        {
            Execute.OnUIThreadSync(() => WindowManger.ShowWindow(viewModel));
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption = null, MessageBoxButton buttons = MessageBoxButton.OK,
            MessageBoxImage icon = MessageBoxImage.None)
        {
            var result = MessageBoxResult.None;
            Execute.OnUIThreadSync(() => result = WindowManger.ShowMessageBox(messageBoxText, caption ?? string.Empty, buttons, icon));
            return result;
        }

        public MessageBoxResult ShowMessageBox(LanguageKey key, string caption = null, MessageBoxButton buttons = MessageBoxButton.OK,
            MessageBoxImage icon = MessageBoxImage.None)
        {
            return ShowMessageBox(LanguageUtil.GetValue(key), caption, buttons, icon);
        }

        /// <summary>
        /// Reports a usage event off the calling thread; a failed report never reaches the caller.
        /// </summary>
        public void AsynSend(string category, string action, string label = "")
        {
            Task.Run(() => GAHelper.AsynSend(category, action, label));
        }

        /// <summary>
        /// Runs once when this view model's window closes (or, never shown, it is closed).
        /// </summary>
        public virtual void ClosedCmd()
        {
        }

        protected override void OnClose()
        {
            base.OnClose();
            ClosedCmd();
        }
    }
}
