using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace EfficiencyTool.Views.Windows
{
    /// <summary>
    /// The floating action panel, titled with the program's name so that a second start finds it.
    /// CurrentApplication is the area of the current application's pages, where the wheel turns
    /// pages. It is shown while Main.IsShow is set, where the view model places it.
    /// </summary>
    public class MainWindowView : Window
    {
        public FrameworkElement CurrentApplication { get; } = new Grid();

        public MainWindowView()
        {
            Title = Common.Models.Constants.GlobalConstant.AppName;
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            Topmost = true;
            Content = CurrentApplication;
            SetBinding(VisibilityProperty, new Binding("Main.IsShow") { Converter = new BooleanToVisibilityConverter() });
            SetBinding(LeftProperty, "Main.WindowLeft");
            SetBinding(TopProperty, "Main.WindowTop");
            SetBinding(WidthProperty, "Main.Width");
            SetBinding(HeightProperty, "Main.Height");
        }
    }
}
