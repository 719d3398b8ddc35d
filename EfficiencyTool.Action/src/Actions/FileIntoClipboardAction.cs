/*
 * Validates a list of file or folder paths taken from the File input, then puts them on the
 * clipboard as a file drop list and reports the outcome through the Result output. Logging mode is
 * on only when the EnableLog input's value is exactly the string "True". In that mode each failure
 * throws an exception instead of leaving Result false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using ZXing;
using ZXing.Common;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 文件(s) 载入剪贴板
    /// </summary>
    public class FileIntoClipboardAction : ActionBase
    {
        /// <summary>
        /// 功能类型标识
        /// </summary>
        public override ActionType ActionType => ActionType.FileIntoClipboard;

        /// <summary>
        /// 执行操作
        /// </summary>
        public override void Excute()
        {
            string logical = "True";
            // The comparison is ordinal and case-sensitive, so "true" or a missing EnableLog input
            // both leave logging off.
            bool isLog = logical.Equals(InputVariables.FirstOrDefault(x => LanguageKey.EnableLog.Equals(x.Type))?.Value?.ToString());

            bool isAddition = ExpressionUtil.GetValue(InputVariables, LanguageKey.Addition, Id, VariableValueType.Logical, isLog).TryBool();
            List<string> files = ExpressionUtil.GetValue(InputVariables, LanguageKey.File, Id, VariableValueType.TextSet, isLog).TryList();

            bool isSuccess = true;
            if (files == null)
            {
                if (isLog)
                {
                    throw new Exception(LanguageKey.PleaseSetUpFileListFormula.ToString());
                }

                // With logging off, a missing file list gives no clipboard call and only a false
                // Result.
                isSuccess = false;
            }
            else
            {
                foreach (string file in files)
                {
                    // A path counts as present if it is either a file or a directory. With logging
                    // off, a missing one marks failure but the loop keeps checking the rest.
                    if (!System.IO.File.Exists(file) && !Directory.Exists(file))
                    {
                        if (isLog)
                        {
                            throw new Exception(LanguageUtil.GetValue(LanguageKey.SomeFileDoesNotExist).Replace("XXX", file));
                        }
                        isSuccess = false;
                    }
                }
                // The whole list is handed over here even if some entries were flagged missing,
                // and the Addition flag is passed through unchanged.
                ClipboardUtil.SetFileDropList(files, isAddition);
            }

            foreach (VariableInfo output in OutputVariables)
            {
                switch (output.Type)
                {
                    case LanguageKey.Result:
                        output.Value = isSuccess;
                        break;
                }
            }
        }
    }
}
