using System.Windows.Forms;

namespace EfficiencyTool.Control.UserControls
{
    /// <summary>
    /// The file picker.
    /// </summary>
    public class CustomOpenFileDialog
    {
        /// <summary>
        /// One dialog per instance, so the flags below and FileName carry over between shows.
        /// </summary>
        private readonly OpenFileDialog _dialog = new OpenFileDialog();

        public bool ValidateNames
        {
            get => _dialog.ValidateNames;
            set => _dialog.ValidateNames = value;
        }

        public bool CheckPathExists
        {
            get => _dialog.CheckPathExists;
            set => _dialog.CheckPathExists = value;
        }

        public bool CheckFileExists
        {
            get => _dialog.CheckFileExists;
            set => _dialog.CheckFileExists = value;
        }

        /// <summary>
        /// When false, picking a shortcut gives the .lnk path itself rather than its target.
        /// </summary>
        public bool DereferenceLinks
        {
            get => _dialog.DereferenceLinks;
            set => _dialog.DereferenceLinks = value;
        }

        /// <summary>
        /// Empty until a file is chosen; read only after ShowDialog returns OK.
        /// </summary>
        public string FileName => _dialog.FileName;

        public DialogResult ShowDialog()
        {
            return _dialog.ShowDialog();
        }
    }
}
