using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EfficiencyTool.Action.Views.Windows
{
    /// <summary>
    /// The download progress: file name, a bar, and megabytes done of the total.
    /// </summary>
    public class DownloadFileView : Window
    {
        public DownloadFileView()
        {
            Width = 400;
            SizeToContent = SizeToContent.Height;
            var name = new TextBlock();
            name.SetBinding(TextBlock.TextProperty, "DownloadFile.FileName");
            var bar = new ProgressBar { Height = 16, Margin = new Thickness(0, 8, 0, 8), Maximum = 100 };
            bar.SetBinding(RangeBase.ValueProperty, "DownloadFile.Percentage");
            var sizes = new TextBlock();
            sizes.SetBinding(TextBlock.TextProperty, new System.Windows.Data.MultiBinding
            {
                StringFormat = "{0} / {1} MB  ({2} MB/s)",
                Bindings =
                {
                    new System.Windows.Data.Binding("DownloadFile.DownloadedSize"),
                    new System.Windows.Data.Binding("DownloadFile.TotalSize"),
                    new System.Windows.Data.Binding("DownloadFile.DownloadSpeed")
                }
            });
            Content = new StackPanel { Margin = new Thickness(12), Children = { name, bar, sizes } };
        }
    }
}
