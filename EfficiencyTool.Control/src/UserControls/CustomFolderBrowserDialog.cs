using System.Windows.Forms;

namespace EfficiencyTool.Control.UserControls
{
    /// <summary>
    /// The folder picker.
    /// </summary>
    public class CustomFolderBrowserDialog
    {
        /// <summary>
        /// One dialog per instance, so SelectedPath and other state carry over between shows.
        /// </summary>
        private readonly FolderBrowserDialog _dialog = new FolderBrowserDialog();

        /// <summary>
        /// Read only after ShowDialog returns OK; otherwise it holds the previous or default path.
        /// </summary>
        public string SelectedPath => _dialog.SelectedPath;

        public DialogResult ShowDialog()
        {
            return _dialog.ShowDialog();
        }
    }
}
