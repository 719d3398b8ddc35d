/*
 * Holds the progress of one file download for binding: file name, speed, amount downloaded, total
 * size and percentage. Each setter returns early when the new value equals the stored one.
 * Otherwise it stores the value and calls OnPropertyChanged with the property's name, so listeners
 * hear only of real changes.
 */
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Action.Models.Windows
{
    public class DownloadFileModel: NotifyPropertyChanged
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        private string _fileName;
        public string FileName
        {
            get => _fileName;
            set
            {
                // The comparison is ordinal, so a change in letter case alone counts as a change,
                // while null replacing null does not.
                if (string.Equals(_fileName, value, System.StringComparison.Ordinal)) return;
                _fileName = value;
                OnPropertyChanged(nameof(FileName));
            }
        }
        
        /// <summary>
        /// 下载速度
        /// </summary>
        private double _downloadSpeed;
        public double DownloadSpeed
        {
            get => _downloadSpeed;
            set
            {
                // With == on doubles, NaN never equals itself, so assigning NaN always notifies,
                // even when the field already holds NaN.
                if (_downloadSpeed == value) return;
                _downloadSpeed = value;
                OnPropertyChanged(nameof(DownloadSpeed));
            }
        }

        /// <summary>
        /// 已下载大小
        /// </summary>
        private double _downloadedSize;
        public double DownloadedSize
        {
            get => _downloadedSize;
            set
            {
                if (_downloadedSize == value) return;
                _downloadedSize = value;
                OnPropertyChanged(nameof(DownloadedSize));
            }
        }

        /// <summary>
        /// 总大小
        /// </summary>
        private double _totalSize = 100;
        /// <summary>
        /// TotalSize starts at 100 rather than 0 before anything assigns it.
        /// </summary>
        public double TotalSize
        {
            get => _totalSize;
            set
            {
                if (_totalSize == value) return;
                _totalSize = value;
                OnPropertyChanged(nameof(TotalSize));
            }
        }

        /// <summary>
        /// 下载百分比
        /// </summary>
        private double _percentage;
        /// <summary>
        /// Percentage is stored as assigned. Nothing here derives it from DownloadedSize and
        /// TotalSize, so it changes only when set directly.
        /// </summary>
        public double Percentage
        {
            get => _percentage;
            set
            {
                if (_percentage == value) return;
                _percentage = value;
                OnPropertyChanged(nameof(Percentage));
            }
        }
    }
}
