using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class RecordingKeyboardMouseOperateView : Window
    {
        public RecordingKeyboardMouseOperateView()
        {
            // InitializeComponent loads the XAML markup; later constructor code that touches named
            // controls must follow it.
            InitializeComponent();
        }
    }
}
