using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class ShowImageView : Window
    {
        public ShowImageView()
        {
            InitializeComponent();
        }
    }
}
