using System.Windows.Controls;

namespace EfficiencyTool.Views.UserControls
{
    public partial class GeneralSetView : UserControl
    {
        public GeneralSetView()
        {
            // InitializeComponent loads the paired XAML, and named controls stay null before it.
            InitializeComponent();
        }
    }
}
