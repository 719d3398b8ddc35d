using System.Windows;
using System.Windows.Controls;
using EfficiencyTool.Action.ViewModels.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    /// <summary>
    /// The recorder: start, then stop to keep what was recorded.
    /// </summary>
    public class RecordingKeyboardMouseOperateView : Window
    {
        public RecordingKeyboardMouseOperateView()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            Topmost = true;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(12) };
            buttons.Children.Add(ViewParts.Command("Start", () => (DataContext as RecordingKeyboardMouseOperateViewModel)?.StartCmd()));
            buttons.Children.Add(ViewParts.Command("Stop", () => (DataContext as RecordingKeyboardMouseOperateViewModel)?.StopCmd()));
            Content = buttons;
        }
    }
}
