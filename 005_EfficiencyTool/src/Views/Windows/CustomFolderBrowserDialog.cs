using System.Windows.Forms;

namespace EfficiencyTool.Views.Windows
{
    /// <summary>
    /// The folder picker of the basic action window: the system folder browser dialog.
    /// </summary>
    public class CustomFolderBrowserDialog
    {
        public string SelectedPath { get; private set; }

        public DialogResult ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                var result = dialog.ShowDialog();
                SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}
