using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Action.Views.Windows
{
    /// <summary>
    /// The choice dialog: the tip and one button per option.
    /// </summary>
    public class UserSelectionView : Window
    {
        public UserSelectionView()
        {
            Width = 360;
            SizeToContent = SizeToContent.Height;
            Topmost = true;
            var tip = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) };
            tip.SetBinding(TextBlock.TextProperty, "UserSelection.Tip");
            var options = new ItemsControl { ItemTemplate = ViewParts.ButtonTemplate("Title") };
            options.SetBinding(ItemsControl.ItemsSourceProperty, "UserSelection.Options");
            options.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) =>
            {
                if ((e.OriginalSource as FrameworkElement)?.DataContext is CommonOptionInfo item)
                {
                    (DataContext as UserSelectionViewModel)?.SelectedCmd(item);
                }
            }));
            Content = new StackPanel { Margin = new Thickness(12), Children = { tip, options } };
        }
    }
}
