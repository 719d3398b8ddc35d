using System.Windows.Forms;

namespace EfficiencyTool.Views.Windows
{
    /// <summary>
    /// The file picker of the basic action window: the system open-file dialog with the options
    /// the window sets.
    /// </summary>
    public class CustomOpenFileDialog
    {
        public bool ValidateNames { get; set; } = true;

        public bool CheckPathExists { get; set; } = true;

        public bool CheckFileExists { get; set; } = true;

        public bool DereferenceLinks { get; set; } = true;

        public string FileName { get; private set; }

        public DialogResult ShowDialog()
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.ValidateNames = ValidateNames;
                dialog.CheckPathExists = CheckPathExists;
                dialog.CheckFileExists = CheckFileExists;
                dialog.DereferenceLinks = DereferenceLinks;
                var result = dialog.ShowDialog();
                FileName = dialog.FileName;
                return result;
            }
        }
    }
}
