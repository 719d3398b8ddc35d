// Stand-in for the Stylet MVVM library (not served by NuGet here): the message box of the window
// manager. It is kept off IWindowManager so that a window manager can be written where WPF's
// message-box types do not load.
using System.Collections.Generic;
using System.Windows;

namespace Stylet
{
    public interface IMessageBoxManager
    {
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption = "",
            MessageBoxButton buttons = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None,
            MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxResult cancelResult = MessageBoxResult.None,
            IDictionary<MessageBoxResult, string> buttonLabels = null, FlowDirection? flowDirection = null,
            TextAlignment? textAlignment = null);
    }

    public static class WindowManagerExtensions
    {
        /// <summary>
        /// Shows a message box through the window manager; one that shows none answers
        /// cancelResult.
        /// </summary>
        public static MessageBoxResult ShowMessageBox(this IWindowManager windowManager, string messageBoxText, string caption = "",
            MessageBoxButton buttons = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None,
            MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxResult cancelResult = MessageBoxResult.None,
            IDictionary<MessageBoxResult, string> buttonLabels = null, FlowDirection? flowDirection = null,
            TextAlignment? textAlignment = null)
        {
            return windowManager is IMessageBoxManager manager
                ? manager.ShowMessageBox(messageBoxText, caption, buttons, icon, defaultResult, cancelResult, buttonLabels, flowDirection, textAlignment)
                : cancelResult;
        }
    }
}
