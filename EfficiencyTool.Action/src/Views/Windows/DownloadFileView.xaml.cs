using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class DownloadFileView : Window
    {
        public DownloadFileView()
        {
            // InitializeComponent builds the visual tree from the XAML; named elements are null
            // before this call.
            InitializeComponent();
        }
    }
}
