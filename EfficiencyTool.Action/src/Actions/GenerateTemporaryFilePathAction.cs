/*
 * Creates an empty file with the requested extension in a GenerateTemporaryFilePath folder under
 * the application's file path, then returns its full path through the output of the same name.
 */
using System;
using System.IO;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 生成临时文件路径功能
    /// </summary>
    public class GenerateTemporaryFilePathAction : ActionBase
    {
        /// <summary>
        /// 功能类型标识
        /// </summary>
        public override ActionType ActionType => ActionType.GenerateTemporaryFilePath;

        /// <summary>
        /// 执行操作
        /// </summary>
        public override void Excute()
        {
            string fileExtension = ExpressionUtil.GetValue(InputVariables, LanguageKey.FileExtension, Id, VariableValueType.Text, false)?.ToString();

            if (string.IsNullOrEmpty(fileExtension))
            {
                // Without an extension nothing is created and the output is left untouched.
                return;
            }

            string filePath = $"{GlobalConstant.AppFilePath}\\GenerateTemporaryFilePath";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            // The extension is appended as given, so it must carry its own dot: ".txt" gives
            // TemporaryFile followed by the timestamp and then .txt.
            filePath += $"\\TemporaryFile{TimeStampUtil.ToTimestamp(DateTime.Now)}{fileExtension}";
            if (!System.IO.File.Exists(filePath))
            {
                // Create opens a stream, and closing it at once leaves an empty file and releases
                // the handle. An existing file with the same name is reused as it is.
                System.IO.File.Create(filePath).Close();
            }

            foreach (VariableInfo output in OutputVariables)
            {
                switch (output.Type)
                {
                    case LanguageKey.GenerateTemporaryFilePath:
                        output.Value = filePath;
                        break;
                }
            }
        }
    }
}
