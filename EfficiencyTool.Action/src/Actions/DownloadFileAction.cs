/*
 * Downloads a file from a source URL into a path and blocks the calling thread until the download
 * client reports completion. Input headers, cookie, user agent and a timeout in seconds are
 * applied to the client before the download starts. The completion handler stores a result message
 * and sets IsEnd, which ends the 200 ms polling loop. Output variables then report success and the
 * client's file path. With ShowProgress, a progress window is opened on the UI thread and the
 * progress handler updates it in megabytes.
 */
namespace EfficiencyTool.Action.Actions
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using Bases;
    using Common.Enums;
    using Common.Extends;
    using Utils;
    using TS.Downloader;
    using ViewModels.Windows;
    using Common.Models.DataStructures;
    using Stylet;

    public class DownloadFileAction : ActionBase
    {
        public override ActionType ActionType => ActionType.DownloadFile;
        public bool IsEnd { get; set; }
        public string Message { get; set; }
        public DownloadFileViewModel ViewModel { get; set; }
        /// <summary>
        /// Bytes per megabyte, used to scale byte counts: 5242880 bytes shows as 5.
        /// </summary>
        public double Megabytes { get; set; } = 1024 * 1024;
        public MultiDownloadClient Client { get; set; }

        public override void Excute()
        {
            var autoTranslation = ("True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.AutoTranslation)?.Value?.ToString()));
            _ = ("True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.WaitForCompletion)?.Value?.ToString()));
            var showProgress = ("True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.ShowProgress)?.Value?.ToString()));
            var source = ExpressionUtil.GetValue(InputVariables, LanguageKey.Source, Id, VariableValueType.String, autoTranslation)?.ToString();
            var path = ExpressionUtil.GetValue(InputVariables, LanguageKey.Path, Id, VariableValueType.String, autoTranslation)?.ToString();
            var fileName = ExpressionUtil.GetValue(InputVariables, LanguageKey.FileName, Id, VariableValueType.String, autoTranslation)?.ToString();
            var userAgent = ExpressionUtil.GetValue(InputVariables, LanguageKey.UserAgent, Id, VariableValueType.String, autoTranslation)?.ToString();
            var headers = ExpressionUtil.GetValue(InputVariables, LanguageKey.HttpHeader, Id, VariableValueType.String, autoTranslation)?.ToString();
            var cookie = ExpressionUtil.GetValue(InputVariables, LanguageKey.Cookie, Id, VariableValueType.String, autoTranslation)?.ToString();
            // Converts seconds to milliseconds, so 2.5 becomes 2500.
            var timeout = (ExpressionUtil.GetValue(InputVariables, LanguageKey.Timeout, Id, VariableValueType.Double, autoTranslation).TryDouble(-1) * 1000).TryInt();
            Client = new MultiDownloadClient();
            if (showProgress)
            {
                Client.DownloadProgressChanged += OnDownloadProgressChanged;
                ViewModel = new DownloadFileViewModel();
                ViewModel.Closed += ViewModel_Closed;
                // The window is created through the dispatcher because this method runs off the UI
                // thread while it blocks in the loop below.
                Execute.Dispatcher.Send(() => ViewModelBase.WindowManger.ShowWindow(ViewModel));
            }
            Client.DownloadFileCompleted += OnDownloadFileCompleted;
            // Timeout input in seconds; falls back to 30 s when it is not set.
            Client.Timeout = timeout > 0 ? timeout : 30000;
            Client.Headers = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(headers))
            {
                // Each non-blank row is one header in "Name: value" form.
                foreach (var item in headers.ToRows().Where(x => !string.IsNullOrWhiteSpace(x)).ToList())
                {
                    // Splitting at the first colon only keeps colons in values, so "Accept:
                    // text/html" gives key "Accept" and value " text/html" with its leading space;
                    // a row without a colon yields one part used as both key and value.
                    var lines = item.Split(new[] { ':' }, 2);
                    Client.Headers.Add(lines.First(), lines.Last());
                }
            }
            if (!string.IsNullOrEmpty(cookie))
            {
                // Add throws if the header rows already contained a Cookie or User-Agent entry, or
                // if a header name repeats.
                Client.Headers.Add("Cookie", cookie);
            }
            if (!string.IsNullOrEmpty(userAgent))
            {
                Client.Headers.Add("User-Agent", userAgent);
            }
            Client.DownloadFileAsync(source, path, fileName);

            // Polls until OnDownloadFileCompleted sets IsEnd; the download itself runs
            // asynchronously inside the client.
            do
            {
                Thread.Sleep(200);
            }
            while (!IsEnd);
            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.IsSuccess:
                        // Only a completed download without error sets Message to "success"; a
                        // cancelled one leaves Message null, which reports failure.
                        item.Value = "success".Equals(Message);
                        break;
                    case LanguageKey.FilePath:
                        item.Value = Client.FilePath;
                        break;
                    default:
                        break;
                }
            }
        }

        private void ViewModel_Closed()
        {
            // Closing the progress window disposes the client.
            Client.Dispose();
        }

        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            ViewModel.DownloadFile.FileName = Client.FileName;
            // Sizes and speed are shown in megabytes rounded to two places, for example 1572864
            // bytes shows as 1.5.
            ViewModel.DownloadFile.TotalSize = Math.Round(e.TotalBytes / Megabytes, 2);
            ViewModel.DownloadFile.DownloadedSize = Math.Round(e.BytesReceived / Megabytes, 2);
            ViewModel.DownloadFile.Percentage = e.ProgressPercentage;
            ViewModel.DownloadFile.DownloadSpeed = Math.Round(e.Speed / Megabytes, 2);
        }

        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A cancelled download records no message, but IsEnd is still set below so the wait
            // loop ends.
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    Message = e.Error.Message;
                }
                else
                {
                    Message = "success";
                }
            }
            IsEnd = true;
            // ViewModel is null when progress was not shown, so the window is closed only if it
            // was opened.
            ViewModel?.Close();
        }
    }
}
