using System.Windows;
using System.Windows.Controls;

namespace EfficiencyTool.Action.Views.Windows
{
    /// <summary>
    /// A window showing a text that can be selected and copied.
    /// </summary>
    public class TextView : Window
    {
        public TextView()
        {
            Width = 520;
            Height = 360;
            SetBinding(TopmostProperty, "TextInfo.Topmost");
            var text = new TextBox { IsReadOnly = true, TextWrapping = TextWrapping.Wrap, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            text.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("TextInfo.Text") { Mode = System.Windows.Data.BindingMode.OneWay });
            Content = text;
        }
    }
}
