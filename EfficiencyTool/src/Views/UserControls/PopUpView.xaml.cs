using System.Windows.Controls;

namespace EfficiencyTool.Views.UserControls
{
    public partial class PopUpView : UserControl
    {
        public PopUpView()
        {
            // Builds the controls declared in PopUpView's XAML before any use.
            InitializeComponent();
        }
    }
}
