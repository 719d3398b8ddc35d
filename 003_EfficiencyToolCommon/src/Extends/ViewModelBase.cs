using System.Windows;
using EfficiencyTool.Common.GA;
using Stylet;
using ToastNotifications;

namespace EfficiencyTool.Common.Extends
{
    /// <summary>
    /// Base of the view models; the bootstrapper hands in the window manager and event aggregator.
    /// </summary>
    public class ViewModelBase : Screen
    {
        private Notifier _notifier;

        public static IWindowManager WindowManger { get; set; }

        public static IEventAggregator EventAggregator { get; set; }

        public static bool IsAdmin { get; set; }

        /// <summary>
        /// The mouse position when the panel was last called up.
        /// </summary>
        public static double X { get; set; }

        public static double Y { get; set; }

        /// <summary>
        /// The toasts of this view model's window, made at first use; null while no view is shown.
        /// </summary>
        public Notifier Notifier
        {
            get
            {
                if (_notifier == null && View != null)
                {
                    _notifier = new Notifier(cfg => cfg.ParentWindow = Window.GetWindow(View));
                }
                return _notifier;
            }
        }

        /// <summary>
        /// Closes this view model's window.
        /// </summary>
        public new void Close()
        {
            RequestClose();
        }

        /// <summary>
        /// Closes this view model's dialog with the given result.
        /// </summary>
        public void Close(bool? dialogResult)
        {
            RequestClose(dialogResult);
        }

        public bool? ShowDialog(object viewModel)
        {
            return WindowManger.ShowDialog(viewModel);
        }

        public void ShowWindow(object viewModel)
        {
            WindowManger.ShowWindow(viewModel);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption = null, MessageBoxButton buttons = MessageBoxButton.OK)
        {
            return WindowManger.ShowMessageBox(messageBoxText, caption ?? string.Empty, buttons);
        }

        public void AsynSend(string category, string action, string label = "")
        {
            GAHelper.AsynSend(category, action, label);
        }

        /// <summary>
        /// Runs when the view reports that its window closed.
        /// </summary>
        public virtual void ClosedCmd()
        {
        }
    }
}
