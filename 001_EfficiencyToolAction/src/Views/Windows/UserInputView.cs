using System.Windows;
using System.Windows.Controls;
using EfficiencyTool.Action.ViewModels.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    /// <summary>
    /// The text input dialog: the tip, the text and OK / Cancel.
    /// </summary>
    public class UserInputView : Window
    {
        public UserInputView()
        {
            Width = 420;
            SizeToContent = SizeToContent.Height;
            Topmost = true;
            var tip = new TextBlock { TextWrapping = TextWrapping.Wrap };
            tip.SetBinding(TextBlock.TextProperty, "UserInput.Tip");
            var content = new TextBox { AcceptsReturn = true, MinHeight = 60, Margin = new Thickness(0, 8, 0, 0) };
            content.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("UserInput.Content") { UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ViewParts.Command("OK", () => (DataContext as UserInputViewModel)?.ConfirmCmd()));
            buttons.Children.Add(ViewParts.Command("Cancel", () => (DataContext as UserInputViewModel)?.CancelCmd()));
            Content = new StackPanel { Margin = new Thickness(12), Children = { tip, content, buttons } };
        }
    }
}
