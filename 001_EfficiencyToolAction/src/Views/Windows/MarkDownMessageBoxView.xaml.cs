using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class MarkDownMessageBoxView : Window
    {
        public MarkDownMessageBoxView()
        {
            InitializeComponent();
        }
    }
}
