using System.Windows;

namespace EfficiencyTool.Action.Views.Windows
{
    public partial class FillOutFormView : Window
    {
        public FillOutFormView()
        {
            // This must run before any code touches elements declared in the XAML markup.
            InitializeComponent();
        }
    }
}
