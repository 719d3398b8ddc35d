using System.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class CreateBasicActionView : Window
    {
        public CreateBasicActionView()
        {
            // InitializeComponent wires the XAML-declared controls and bindings for this window.
            InitializeComponent();
        }
    }
}
