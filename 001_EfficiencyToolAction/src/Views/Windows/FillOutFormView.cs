using System.Windows;
using System.Windows.Controls;
using EfficiencyTool.Action.ViewModels.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    /// <summary>
    /// The form: each field with its title and input, then OK / Cancel.
    /// </summary>
    public class FillOutFormView : Window
    {
        public FillOutFormView()
        {
            Width = 480;
            SizeToContent = SizeToContent.Height;
            var fields = new ItemsControl { ItemTemplate = FieldTemplate() };
            fields.SetBinding(ItemsControl.ItemsSourceProperty, "FillOutForm.Forms");
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ViewParts.Command("OK", () => (DataContext as FillOutFormViewModel)?.ConfirmCmd()));
            buttons.Children.Add(ViewParts.Command("Cancel", () => (DataContext as FillOutFormViewModel)?.CancelCmd()));
            Content = new StackPanel { Margin = new Thickness(12), Children = { fields, buttons } };
        }

        /// <summary>
        /// A field: its title above a text box for its input.
        /// </summary>
        private static DataTemplate FieldTemplate()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 0, 8));
            var title = new FrameworkElementFactory(typeof(TextBlock));
            title.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Title"));
            var input = new FrameworkElementFactory(typeof(TextBox));
            input.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("InputValue") { UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
            input.SetBinding(TextBox.IsReadOnlyProperty, new System.Windows.Data.Binding("IsReadOnly"));
            panel.AppendChild(title);
            panel.AppendChild(input);
            return new DataTemplate { VisualTree = panel };
        }
    }
}
