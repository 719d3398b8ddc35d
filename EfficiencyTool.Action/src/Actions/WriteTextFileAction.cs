/*
 * Writes the resolved text to the given file path with the chosen encoding, either replacing the
 * file or appending to its current contents. Any error while reading or writing is logged and
 * turns the Result outputs to false; when FailedStop is set, an exception with an empty message is
 * thrown instead.
 */
using EfficiencyTool.Action.Bases;
using System;
using System.IO;
using System.Linq;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    ///     写文件
    /// </summary>
    public class WriteTextFileAction : ActionBase
    {
        public override ActionType ActionType => ActionType.WriteTextFileAction;

        public override void Excute()
        {
            var txt = ExpressionUtil.GetValue(InputVariables, LanguageKey.NeedsToBeWritten, Id)?.ToString();
            var filePath = ExpressionUtil.GetValue(InputVariables, LanguageKey.FilePath, Id)?.ToString();

            // An empty or null path returns before anything is read or written, so the Result
            // outputs are not set.
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            //是否追加内容 【False时，都为覆盖】
            var isAppend = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.OverwriteContent)?.Value?.ToString()
                .Equals("True");

            //如果【强制停止】为True，就会抛异常，运行流程被停止执行
            var failedStop = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.FailedStop)?.Value?.ToString()
                .Equals("True");

            //txt内容编码
            var encoding = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Encoding).Value.ToString()
                .ToEncoding();

            var isSuccess = true;
            try
            {
                var sourceTxt = "";
                // Appending reads the whole file and rewrites it as old text plus new text. The
                // old text is decoded and re-encoded with the selected encoding, and a missing
                // file is simply created.
                if (isAppend is true && File.Exists(filePath))
                {
                    sourceTxt = File.ReadAllText(filePath, encoding);
                }

                // A null txt is concatenated as an empty string, so it empties the file when
                // overwriting and leaves the contents unchanged when appending.
                File.WriteAllText(filePath, sourceTxt + txt, encoding);
            }
            catch (Exception e)
            {
                // Every exception is caught here, such as a bad path, a denied access or a locked
                // file, so the failure shows only through isSuccess.
                LogUtil.Logger.Error(e.Message, e);
                isSuccess = false;
            }

            // failedStop is a nullable bool, and "is true" treats a missing FailedStop input as
            // false.
            if (failedStop is true && !isSuccess)
            {
                // The exception is thrown before the output loop runs, so the Result outputs keep
                // their previous values.
                throw new Exception("");
            }

            foreach (var info in OutputVariables)
            {
                var type = info.Type;
                if (type == LanguageKey.Result)
                {
                    info.Value = isSuccess;
                }
            }
        }
    }
}
