using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class UserInputView : Window
    {
        public UserInputView()
        {
            // InitializeComponent loads the XAML; bindings and named controls exist only after
            // this call returns.
            InitializeComponent();
        }
    }
}
