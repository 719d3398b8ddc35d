using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Action.Views.Windows
{
    /// <summary>
    /// The prompt window: the tip and one button per option.
    /// </summary>
    public class WaitWindowView : Window
    {
        public WaitWindowView()
        {
            Width = 420;
            Height = 220;
            Topmost = true;
            var tip = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 12) };
            tip.SetBinding(TextBlock.TextProperty, "WaitWindow.Tip");
            var options = new ItemsControl { ItemTemplate = ViewParts.ButtonTemplate("Title") };
            options.SetBinding(ItemsControl.ItemsSourceProperty, "WaitWindow.Options");
            options.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) =>
            {
                if ((e.OriginalSource as FrameworkElement)?.DataContext is CommonOptionInfo item)
                {
                    (DataContext as WaitWindowViewModel)?.SelectedCmd(item);
                }
            }));
            Content = new StackPanel { Margin = new Thickness(12), Children = { tip, options } };
        }
    }

    /// <summary>
    /// Pieces the plain views share.
    /// </summary>
    internal static class ViewParts
    {
        /// <summary>
        /// A button showing the item's property.
        /// </summary>
        public static DataTemplate ButtonTemplate(string path)
        {
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetBinding(ContentControl.ContentProperty, new System.Windows.Data.Binding(path));
            button.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 0, 6));
            return new DataTemplate { VisualTree = button };
        }

        /// <summary>
        /// A button that calls the view model's method by name.
        /// </summary>
        public static Button Command(string text, System.Action action)
        {
            var button = new Button { Content = text, Margin = new Thickness(6, 12, 0, 0), MinWidth = 80 };
            button.Click += (s, e) => action();
            return button;
        }
    }
}
