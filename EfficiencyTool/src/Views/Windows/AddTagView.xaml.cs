using System.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class AddTagView : Window
    {
        public AddTagView()
        {
            // Builds the window's XAML content, and named elements are null before this.
            InitializeComponent();
        }
    }
}
