// Stand-in for the maker's TS.Downloader library: the members this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace TS.Downloader
{
    /// <summary>
    /// Downloads one file over HTTP on a worker thread, reporting progress and completion.
    /// Disposing it cancels the download.
    /// </summary>
    public class MultiDownloadClient : IDisposable
    {
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();

        public Dictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Milliseconds to wait for the server and for each read.
        /// </summary>
        public int Timeout { get; set; } = 30000;

        public string FileName { get; private set; }

        public string FilePath { get; private set; }

        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

        public event AsyncCompletedEventHandler DownloadFileCompleted;

        /// <summary>
        /// Saves url into folder under fileName; without a name, under the last part of the address.
        /// </summary>
        public void DownloadFileAsync(string url, string folder, string fileName)
        {
            Task.Run(() =>
            {
                Exception error = null;
                try
                {
                    Download(url, folder, fileName);
                }
                catch (Exception e)
                {
                    error = e;
                    if (FilePath != null && File.Exists(FilePath))
                    {
                        File.Delete(FilePath);
                    }
                }
                DownloadFileCompleted?.Invoke(this, new AsyncCompletedEventArgs(error, _cancel.IsCancellationRequested, null));
            });
        }

        private void Download(string url, string folder, string fileName)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = Timeout;
            request.ReadWriteTimeout = Timeout;
            foreach (var header in Headers ?? new Dictionary<string, string>())
            {
                switch (header.Key.Trim().ToLowerInvariant())
                {
                    case "user-agent":
                        request.UserAgent = header.Value.Trim();
                        break;
                    case "referer":
                        request.Referer = header.Value.Trim();
                        break;
                    case "accept":
                        request.Accept = header.Value.Trim();
                        break;
                    default:
                        request.Headers[header.Key.Trim()] = header.Value.Trim();
                        break;
                }
            }
            using (_cancel.Token.Register(request.Abort))
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                FileName = string.IsNullOrEmpty(fileName) ? Path.GetFileName(response.ResponseUri.LocalPath) : fileName;
                Directory.CreateDirectory(folder);
                FilePath = Path.Combine(folder, FileName);
                var total = response.ContentLength;
                var watch = Stopwatch.StartNew();
                long received = 0;
                var buffer = new byte[81920];
                using (var input = response.GetResponseStream())
                using (var output = File.Create(FilePath))
                {
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        _cancel.Token.ThrowIfCancellationRequested();
                        output.Write(buffer, 0, read);
                        received += read;
                        DownloadProgressChanged?.Invoke(this, new DownloadProgressChangedEventArgs
                        {
                            BytesReceived = received,
                            TotalBytes = total,
                            ProgressPercentage = total > 0 ? (int)(received * 100 / total) : 0,
                            Speed = received / Math.Max(watch.Elapsed.TotalSeconds, 0.001),
                        });
                    }
                }
            }
        }

        public void Dispose()
        {
            _cancel.Cancel();
        }
    }
}
