using System;
using System.ComponentModel;
using System.Threading;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DBs;
using TS.Downloader;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// Downloads the OCR engine, the step GetOCR puts in place of a task's OCR steps while the
    /// engine is missing. The file goes into the folder the SystemPath input names (the OCR folder
    /// when empty); its address is the OCRDownloadUrl setting.
    /// </summary>
    public class OCRDownAction : ActionBase
    {
        /// <summary>
        /// Where the engine is fetched from when no setting names an address.
        /// </summary>
        public const string DefaultDownloadUrl = "https://download.vendor.example/downloads/OCR.zip";

        public override ActionType ActionType => ActionType.OCRDown;

        public override void Excute()
        {
            var path = ExpressionUtil.GetValue(InputVariables, LanguageKey.SystemPath, Id, VariableValueType.String)?.ToString();
            if (string.IsNullOrEmpty(path))
            {
                path = GlobalConstant.OCRFilePath;
            }
            var url = new ConfigSqliteHelper().GetConfigByKey(ConfigKey.OCRDownloadUrl)?.Value;
            if (string.IsNullOrEmpty(url))
            {
                url = DefaultDownloadUrl;
            }

            Exception error = null;
            using (var done = new ManualResetEventSlim())
            using (var client = new MultiDownloadClient())
            {
                client.DownloadFileCompleted += (s, e) =>
                {
                    error = e.Error ?? (e.Cancelled ? new OperationCanceledException() : null);
                    done.Set();
                };
                client.DownloadFileAsync(url, path, null);
                done.Wait();
                if (error != null)
                {
                    throw new Exception(error.Message, error);
                }
                foreach (var item in OutputVariables)
                {
                    if (item.Type == LanguageKey.FilePath)
                    {
                        item.Value = client.FilePath;
                    }
                }
            }
        }
    }
}
