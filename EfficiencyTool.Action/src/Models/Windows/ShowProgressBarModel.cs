/*
 * Holds a progress bar's title, progress value and caption text for binding. Each setter ignores
 * an equal value; otherwise it stores the new one and calls OnPropertyChanged with the property
 * name.
 */
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Action.Models.Windows
{
    public class ShowProgressBarModel:NotifyPropertyChanged
    {
        /// <summary>
        /// 标题
        /// </summary>
        private string _title;
        public string Title
        {
            get =>_title;
            set
            {
                if (string.Equals(_title, value, System.StringComparison.Ordinal)) return;
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// 进度
        /// </summary>
        private double _progress;
        /// <summary>
        /// Progress is stored as given, with no clamping, so values below 0 or above any maximum
        /// pass through unchanged. The caption text is separate and is not built from this number.
        /// </summary>
        public double Progress
        {
            get =>_progress;
            set
            {
                if (_progress == value) return;
                _progress = value;
                OnPropertyChanged(nameof(Progress));
            }
        }

        /// <summary>
        /// 进度文本
        /// </summary>
        private string _captionText;
        public string CaptionText
        {
            get => _captionText;
            set
            {
                if (string.Equals(_captionText, value, System.StringComparison.Ordinal)) return;
                _captionText = value;
                OnPropertyChanged(nameof(CaptionText));
            }
        }
    }
}
