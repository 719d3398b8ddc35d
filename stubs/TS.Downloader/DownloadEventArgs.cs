// Stand-in for the maker's TS.Downloader library: the members this project calls.
using System;

namespace TS.Downloader
{
    public class DownloadProgressChangedEventArgs : EventArgs
    {
        public long BytesReceived { get; set; }

        /// <summary>
        /// The length the server announced; -1 when it announced none.
        /// </summary>
        public long TotalBytes { get; set; }

        public int ProgressPercentage { get; set; }

        /// <summary>
        /// Bytes per second since the download began.
        /// </summary>
        public double Speed { get; set; }
    }

    public class DownloadCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; set; }

        public string FilePath { get; set; }

        public Exception Error { get; set; }
    }
}
