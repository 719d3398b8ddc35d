// Stand-in for the maker's TS.Downloader library: the members this project calls.
using System;
using System.ComponentModel;

namespace TS.Downloader
{
    /// <summary>
    /// Downloads a file into a folder, under the last part of its address, and tells when it
    /// starts, how far it is, and how it ended.
    /// </summary>
    public class DownloadManager
    {
        private MultiDownloadClient _client;

        public event EventHandler DownloadStaredEvent;

        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressEvent;

        public event EventHandler<DownloadCompletedEventArgs> DownloadCompletedEvent;

        public event EventHandler DownloadCancelledEvent;

        public void StartDownload(string localSavePath, string url)
        {
            _client = new MultiDownloadClient();
            _client.DownloadProgressChanged += (s, e) => DownloadProgressEvent?.Invoke(this, e);
            _client.DownloadFileCompleted += OnCompleted;
            DownloadStaredEvent?.Invoke(this, EventArgs.Empty);
            _client.DownloadFileAsync(url, localSavePath, null);
        }

        private void OnCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                DownloadCancelledEvent?.Invoke(this, EventArgs.Empty);
                return;
            }
            DownloadCompletedEvent?.Invoke(this, new DownloadCompletedEventArgs
            {
                IsSuccess = e.Error == null,
                FilePath = _client.FilePath,
                Error = e.Error,
            });
        }
    }
}
