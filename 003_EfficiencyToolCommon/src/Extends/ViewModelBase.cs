using System.Threading.Tasks;
using System.Windows;
using EfficiencyTool.Common.GA;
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
        /// The mouse position when the panel was last called up.
        /// </summary>
        public static double X { get; set; }

        public static double Y { get; set; }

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

        /// <summary>
        /// Reports a usage event off the calling thread; a failed report never reaches the caller.
        /// </summary>
        public void AsynSend(string category, string action, string label = "")
        {
            Task.Run(() => GAHelper.AsynSend(category, action, label));
        }

        /// <summary>
        /// Runs when the view reports that its window closed.
        /// </summary>
        public virtual void ClosedCmd()
        {
        }
    }
}
