using System.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class AboutView : Window
    {
        public AboutView()
        {
            // InitializeComponent loads the XAML, and the window is empty without it.
            InitializeComponent();
        }
    }
}
