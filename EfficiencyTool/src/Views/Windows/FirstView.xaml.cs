using System.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class FirstView : Window
    {
        public FirstView()
        {
            // InitializeComponent creates the XAML content that this window displays when shown.
            InitializeComponent();
        }
    }
}
