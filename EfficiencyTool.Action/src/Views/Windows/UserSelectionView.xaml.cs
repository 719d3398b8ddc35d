using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class UserSelectionView : Window
    {
        public UserSelectionView()
        {
            // InitializeComponent builds the window from its XAML; any control setup belongs below
            // this line.
            InitializeComponent();
        }
    }
}
