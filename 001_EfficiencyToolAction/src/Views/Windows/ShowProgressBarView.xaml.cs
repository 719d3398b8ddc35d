using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class ShowProgressBarView : Window
    {
        public ShowProgressBarView()
        {
            InitializeComponent();
        }
    }
}
