/*
 * Opens a folder with the system handler: the evaluated relative_filename input is checked and
 * then passed to FileUtil.OpenFileOrDir.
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
    /// 打开文件夹
    /// </summary>
    public class OpenFolderAction : ActionBase
    {
        public override ActionType ActionType => ActionType.OpenFolder;

        public override void Excute()
        {
            var folder = ExpressionUtil.GetValue(InputVariables, LanguageKey.relative_filename, Id)?.ToString();
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }
            // Only an existing directory passes this check, so a path that names a file throws
            // FolderbyNotFound. An empty path has already returned above without an error.
            if (!LongPathDirectory.Exists(folder))
            {
                throw new Exception(LanguageKey.FolderbyNotFound.ToString());
            }
            FileUtil.OpenFileOrDir(folder);
        }
    }
}
