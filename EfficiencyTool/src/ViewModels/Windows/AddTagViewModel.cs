using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    /// Dialog that asks for a new tag for a library action.
    /// </summary>
    public class AddTagViewModel : ViewModelBase
    {
        private string _tag = string.Empty;

        public string Tag
        {
            get => _tag;
            set => SetAndNotify(ref _tag, value);
        }

        /// <summary>
        /// Accepts the tag unless it is blank.
        /// </summary>
        public void ConfirmCmd()
        {
            if (string.IsNullOrWhiteSpace(Tag))
            {
                return;
            }
            RequestClose(true);
        }

        public void CancelCmd()
        {
            RequestClose(false);
        }
    }
}
