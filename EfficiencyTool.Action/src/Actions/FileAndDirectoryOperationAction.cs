/*
 * Performs one file or folder operation selected by an option input: create, move, copy, delete,
 * send to the recycle bin, or list subfolders or files. The three yes/no options, the source path,
 * the target path and the search pattern are all read first. The operation then runs inside a
 * single try block that records a success flag, an optional list of results and the path the item
 * ended up at. Finally those three values go to the matching output variables. Any failure either
 * throws a bare Exception or only clears the success flag, depending on the "True" exception
 * option.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using System;
using System.IO;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 文件和文件夹操作 Action
    /// </summary>
    public class FileAndDirectoryOperationAction : ActionBase
    {
        public override ActionType ActionType => ActionType.FileAndDirectoryOperation;

        public override void Excute()
        {
            // The option value is converted to a LanguageKey and compared against the operation
            // cases below.
            var key = this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.FileAndDirectoryOperationAction_ObjectTypeOptionInputVariableName).Value.ToEnum<LanguageKey>();

            var queryType = "True";
            var resIsExistAction = this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.FileAndDirectoryOperationAction_IsExceptionExecutionInputVariableName)?.Value?.ToString();
            // Each yes/no option counts as set only when its string value is exactly "True";
            // anything else, including a missing input, means false.
            var resIsThrowException = object.Equals(queryType, resIsExistAction);

            var resOverwriteExist = this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.FileAndDirectoryOperationAction_OverwriteExistInputVariableName)?.Value?.ToString();
            var resOverwriteExistBool = object.Equals(queryType, resOverwriteExist);

            var resOverwriteSearchSubdirectories = this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.FileAndDirectoryOperationAction_IsTraverseSubfolder)?.Value?.ToString();
            var resIsSearchSubdirectories = object.Equals(queryType, resOverwriteSearchSubdirectories);

            // Passes the exception flag on to ExpressionUtil.GetValue, so evaluating a path or
            // pattern can throw here, before the try block below.
            var resPath = ExpressionUtil.GetValue(this.InputVariables, LanguageKey.FileAndDirectoryOperationAction_PathInputVariableName, this.Id, VariableValueType.String, resIsThrowException)?.ToString();
            var resNewPath = ExpressionUtil.GetValue(this.InputVariables, LanguageKey.FileAndDirectoryOperationAction_TargetPathInputVariableName, this.Id, VariableValueType.String, resIsThrowException)?.ToString();
            var resSearchPattern = ExpressionUtil.GetValue(this.InputVariables, LanguageKey.FileAndDirectoryOperationAction_SearchPatternInputVariableName, this.Id, VariableValueType.String, resIsThrowException)?.ToString();

            // Success starts as true and is cleared only by an unmatched case, a missing source,
            // an empty listing, a failed folder copy or a caught exception.
            bool returnValue = true;
            string[] resultValue = null;
            // Captures the raw target before a backslash is appended, so the "to target path"
            // cases use it as the complete destination path.
            var temPath = resNewPath;
            try
            {
                if (object.Equals(LanguageKey.FileAndDirectoryOperationAction_CreateNewFolder, key))
                {
                    Directory.CreateDirectory(resPath);
                }
                else if (object.Equals(LanguageKey.FileAndDirectoryOperationAction_UpdateXLSX, key))
                {
                    // Creates an empty file, or truncates an existing one, and disposes the
                    // returned stream so the file is not left open.
                    File.Create(resPath).Dispose();
                }
                else
                {
                    // Every other operation needs an existing source; a blank or missing path
                    // throws or clears the success flag without touching disk.
                    if (string.IsNullOrEmpty(resPath) || (!File.Exists(resPath) && !Directory.Exists(resPath)))
                    {
                        if (resIsThrowException)
                        {
                            throw new Exception();
                        }
                        else
                        {
                            returnValue = false;
                        }
                    }
                    else
                    {
                        // Ensures a trailing separator so a file name can be appended: "D:\out"
                        // becomes "D:\out\" and then "D:\out\report.txt". temPath keeps the value
                        // from before this.
                        if (!string.IsNullOrEmpty(resNewPath) && resNewPath.Last() != '\\')
                        {
                            resNewPath += "\\";
                        }
                        if (File.Exists(resPath))
                        {
                            switch (key)
                            {
                                // 移动文件
                                case LanguageKey.FileAndDirectoryOperationAction_Move:
                                    temPath = resNewPath + Path.GetFileName(resPath);
                                    // Deletes an existing destination first only when overwrite is
                                    // set; otherwise File.Move throws and the catch below handles
                                    // it.
                                    OverwriteExistAction(resOverwriteExistBool, temPath);
                                    File.Move(resPath, temPath);
                                    break;
                                // 移动文件到目标路径
                                case LanguageKey.FileAndDirectoryOperationAction_MoveToNewPath:
                                    // Here temPath is the target input as entered, used as the
                                    // full destination file path.
                                    OverwriteExistAction(resOverwriteExistBool, temPath);
                                    File.Move(resPath, temPath);
                                    break;
                                // 复制文件
                                case LanguageKey.FileAndDirectoryOperationAction_Copy:
                                    temPath = resNewPath + Path.GetFileName(resPath);
                                    // File.Copy takes the overwrite flag directly, so no
                                    // pre-delete is needed for copies.
                                    File.Copy(resPath, temPath, resOverwriteExistBool);
                                    break;
                                // 复制文件到目标路径
                                case LanguageKey.FileAndDirectoryOperationAction_CopyForceOverride:
                                    File.Copy(resPath, temPath, resOverwriteExistBool);
                                    break;
                                // 删除文件
                                case LanguageKey.FileAndDirectoryOperationAction_Delete:
                                    File.Delete(resPath);
                                    break;
                                // 放入回收站文件
                                case LanguageKey.FileAndDirectoryOperationAction_RecycleBin:
                                    // Shows all dialogs, and any exception from the delete is
                                    // swallowed, so success stays true even if the file was not
                                    // recycled.
                                    try
                                    {
                                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(resPath, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                                    }
                                    catch { }
                                    break;
                                // 放入回收站文件，仅提示错误
                                case LanguageKey.FileAndDirectoryOperationAction_ThorouteRecycling:
                                    // Only error dialogs are shown, and exceptions reach the outer
                                    // catch, unlike the recycle case above.
                                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(resPath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                                    break;
                                // Listing operations chosen with a file as the source land here
                                // and report failure.
                                default:
                                    returnValue = false;
                                    break;
                            }
                        }
                        else
                        {
                            switch (key)
                            {
                                // 移动文件夹
                                case LanguageKey.FileAndDirectoryOperationAction_Move:
                                    temPath = resNewPath + Path.GetFileName(resPath);
                                    // Directory.Move has no overwrite option, so an existing
                                    // destination folder makes it throw into the catch below.
                                    Directory.Move(resPath, temPath);
                                    break;
                                // 移动文件夹到目标路径
                                case LanguageKey.FileAndDirectoryOperationAction_MoveToNewPath:
                                    Directory.Move(resPath, temPath);
                                    break;
                                // 删除文件夹
                                case LanguageKey.FileAndDirectoryOperationAction_Delete:
                                    // Recursive delete removes all contents of the folder.
                                    Directory.Delete(resPath, true);
                                    break;
                                // 放入回收站文件夹
                                case LanguageKey.FileAndDirectoryOperationAction_RecycleBin:
                                    try
                                    {
                                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(resPath, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                                    }
                                    catch { }
                                    break;
                                // 放入回收站文件夹，仅提示错误
                                case LanguageKey.FileAndDirectoryOperationAction_ThorouteRecycling:
                                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(resPath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                                    break;
                                // 复制文件夹
                                case LanguageKey.FileAndDirectoryOperationAction_Copy:
                                    temPath = resNewPath + Path.GetFileName(resPath);
                                    // Success here is whatever FileUtil.CopyFolder reports, rather
                                    // than the default true.
                                    returnValue = FileUtil.CopyFolder(resPath, temPath, resOverwriteExistBool);
                                    break;
                                // 获取所有文件夹
                                case LanguageKey.FileAndDirectoryOperationAction_GetFolder:
                                    // Uses the search pattern as given; the subfolder option picks
                                    // between the top level only and all levels.
                                    resultValue = Directory.GetDirectories(resPath, resSearchPattern, resIsSearchSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                                    // An empty listing counts as failure, so the search result
                                    // output is left unset.
                                    returnValue = resultValue != null && resultValue.Length > 0;
                                    break;
                                // 复制文件夹到目标路径
                                case LanguageKey.FileAndDirectoryOperationAction_CopyForceOverride:
                                    returnValue = FileUtil.CopyFolder(resPath, temPath, resOverwriteExistBool);
                                    break;
                                // 获取所有文件
                                case LanguageKey.FileAndDirectoryOperationAction_GetFile:
                                    resultValue = Directory.GetFiles(resPath, resSearchPattern, resIsSearchSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                                    returnValue = resultValue != null && resultValue.Length > 0;
                                    break;
                                default:
                                    returnValue = false;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows as a new bare Exception, which drops the original exception's type and
                // message.
                if (resIsThrowException)
                {
                    throw new Exception();
                }
                returnValue = false;
            }

            foreach (var loopEntry in this.OutputVariables)
            {
                switch (loopEntry.Type)
                {
                    // 是否执行成功 布尔型
                    case LanguageKey.FileAndDirectoryOperationAction_IsExecutedSuccessfullyOutputVariableName:
                        loopEntry.Value = returnValue;    
                        break;
                    // 搜索结果 列表型
                    case LanguageKey.FileAndDirectoryOperationAction_SearchResultOutputVariableName:
                        // The list is written only on success, so on failure the output keeps
                        // whatever value it had before.
                        if (returnValue)
                        {
                            loopEntry.Value = resultValue?.ToList();
                        }
                        break;
                    // 移动或复制后保存路径 文件型
                    case LanguageKey.FileAndDirectoryOperationAction_SavePath:
                        if (returnValue)
                        {
                            // Outside the move and copy cases temPath is still the raw target
                            // input, and that is what gets written.
                            loopEntry.Value = temPath;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
            
        /// <summary>
        /// 覆盖文档
        /// </summary>
        /// <param name="OverwriteExist">是否覆盖已经存在的文档</param>
        /// <param name="resultPath">指定追加文件的存放路径和文件名</param>
        private void OverwriteExistAction(bool OverwriteExist, string resultPath)
        {
            // Removes an existing destination only when overwrite is requested, so that a
            // following File.Move does not throw because the target exists.
            if (OverwriteExist && File.Exists(resultPath))
            {
                File.Delete(resultPath);
            }
        }

    }
}
