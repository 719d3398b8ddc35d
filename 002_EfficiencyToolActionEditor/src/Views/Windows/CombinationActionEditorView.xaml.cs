using System.Windows;

namespace EfficiencyTool.ActionEditor.Views.Windows
{
    public partial class CombinationActionEditorView : Window
    {
        public CombinationActionEditorView()
        {
            InitializeComponent();
        }
    }
}
