using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Action.ViewModels.Windows
{
    /// <summary>
    /// The download progress window; Closed tells the download that the user closed it.
    /// </summary>
    public class DownloadFileViewModel : ViewModelBase
    {
        public event System.Action Closed;

        public DownloadFileModel DownloadFile { get; } = new DownloadFileModel();

        protected override void OnClose()
        {
            base.OnClose();
            Closed?.Invoke();
        }
    }
}
