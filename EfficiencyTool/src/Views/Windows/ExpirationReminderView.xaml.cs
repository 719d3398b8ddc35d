using System.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class ExpirationReminderView : Window
    {
        public ExpirationReminderView()
        {
            // Builds the window from its XAML, and this must run before showing.
            InitializeComponent();
        }
    }
}
