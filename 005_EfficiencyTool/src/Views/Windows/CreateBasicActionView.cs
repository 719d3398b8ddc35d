using System.Windows;
using System.Windows.Controls;

namespace EfficiencyTool.Views.Windows
{
    /// <summary>
    /// The basic-action window; title is the box of the action's title.
    /// </summary>
    public class CreateBasicActionView : Window
    {
        public TextBox title = new TextBox();

        public CreateBasicActionView()
        {
            Content = title;
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}
