using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class WaitWindowView : Window
    {
        public WaitWindowView()
        {
            // InitializeComponent loads the XAML; anything referencing its named elements must
            // come after this line.
            InitializeComponent();
        }
    }
}
