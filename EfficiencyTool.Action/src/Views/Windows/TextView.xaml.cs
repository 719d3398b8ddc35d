using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class TextView : Window
    {
        public TextView()
        {
            // InitializeComponent creates the controls declared in XAML; until then their
            // generated fields hold null.
            InitializeComponent();
        }
    }
}
