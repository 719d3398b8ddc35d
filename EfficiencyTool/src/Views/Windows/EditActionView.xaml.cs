using System.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class EditActionView : Window
    {
        public EditActionView()
        {
            // Loads the XAML layout, and controls declared there exist only afterwards.
            InitializeComponent();
        }
    }
}
