using System.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class SecurityLaunchCLRView : Window
    {
        /// <summary>
        /// The constructor only loads the window's XAML and holds no further logic.
        /// </summary>
        public SecurityLaunchCLRView()
        {
            InitializeComponent();
        }
    }
}
