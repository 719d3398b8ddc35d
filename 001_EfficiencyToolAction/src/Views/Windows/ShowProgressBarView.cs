using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EfficiencyTool.Action.Views.Windows
{
    /// <summary>
    /// A progress window: title, bar and caption.
    /// </summary>
    public class ShowProgressBarView : Window
    {
        public ShowProgressBarView()
        {
            Width = 400;
            SizeToContent = SizeToContent.Height;
            Topmost = true;
            SetBinding(TitleProperty, "ShowProgressBar.Title");
            var bar = new ProgressBar { Height = 16, Maximum = 100 };
            bar.SetBinding(RangeBase.ValueProperty, "ShowProgressBar.Progress");
            var caption = new TextBlock { Margin = new Thickness(0, 8, 0, 0) };
            caption.SetBinding(TextBlock.TextProperty, "ShowProgressBar.CaptionText");
            Content = new StackPanel { Margin = new Thickness(12), Children = { bar, caption } };
        }
    }
}
