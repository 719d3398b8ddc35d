using System.Windows;

namespace EfficiencyTool.ActionEditor.Views.Windows
{
    public partial class CreateOrEditFormFieldView : Window
    {
        public CreateOrEditFormFieldView()
        {
            // Loads the window's layout from its XAML; nothing else is set up here.
            InitializeComponent();
        }
    }
}
