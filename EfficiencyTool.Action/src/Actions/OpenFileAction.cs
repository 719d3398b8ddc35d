/*
 * Opens a file with its system handler: the evaluated relative_filename input is checked and then
 * passed to FileUtil.OpenFileOrDir.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Microsoft.Experimental.IO;
using System;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 打开文件
    /// </summary>
    public class OpenFileAction : ActionBase
    {
        public override ActionType ActionType => ActionType.OpenFile;

        public override void Excute()
        {
            var fileName = ExpressionUtil.GetValue(InputVariables, LanguageKey.relative_filename, Id)?.ToString();
            // An empty or missing path ends the step silently, while a non-empty path that does
            // not exist throws FileNotFound.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            if (!LongPathFile.Exists(fileName))
            {
                throw new Exception(LanguageKey.FileNotFound.ToString());
            }
            FileUtil.OpenFileOrDir(fileName);
        }
    }
}
