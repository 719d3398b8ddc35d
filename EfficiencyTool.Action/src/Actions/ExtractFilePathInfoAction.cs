/*
 * Reads a file path from the action's input variables and fills output variables according to the
 * selected extract type. It can report the file's name, base name, folder and extension, or copy
 * the file's bytes into another folder, under a new extension, or under a new name in the same
 * folder. The success output is set to false first and becomes true only when one of the four
 * extract types finishes. A blank path, a path that cannot be resolved, or a blank secondary input
 * either throws a bare Exception or returns early, depending on the "True" option flag.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using Microsoft.Experimental.IO;
using System;
using System.IO;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 提取 文件路径信息 Action
    /// </summary>
    public class ExtractFilePathInfoAction : ActionBase
    {
        public override ActionType ActionType => ActionType.ExtractFilePathInfo;

        public override void Excute()
        {
            // Resets the success output before any checks, so every early return or unmatched
            // extract type leaves it false.
            foreach (var loopEntry in this.OutputVariables)
            {
                switch (loopEntry.Type)
                {
                    // 是否执行成功 布尔型
                    case LanguageKey.ExtractFilePathInfoAction_IsExtractSuccessVariableName:
                        loopEntry.Value = false;
                        break;
                    default:
                        break;
                }
            }

            // Uses First, so a missing extract-type input throws InvalidOperationException before
            // the exception flag is read.
            var key = this.InputVariables.First(x => x.Type == LanguageKey.ExtractFilePathInfoAction_ExtractPathTypeInputVariableName).Value.ToEnum<LanguageKey>();

            var queryType = "True";
            var resIsExistAction = this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.ExtractFilePathInfoAction_IsExistActionSelectInputVariableName)?.Value?.ToString();
            // The flag is set only when the option's string value is exactly "True"; null, "true"
            // or any other text leaves it false.
            var resIsThrowException = object.Equals(queryType, resIsExistAction);

            // 文件路径 文本型 可替换
            var resFilePath = ExpressionUtil.GetValue(
                this.InputVariables, 
                LanguageKey.ExtractFilePathInfoAction_FilePathInputVariableName, 
                this.Id)?.ToString();

            // 表明路径为空 或者空值返回对于输出变量
            if (string.IsNullOrEmpty(resFilePath))
            {
                // With the flag set, a blank path ends the action with a bare Exception; without
                // it, the action returns with success left false.
                if (resIsThrowException)
                {
                    throw new Exception();
                }
                else
                {
                    foreach (var loopEntry in this.OutputVariables)
                    {
                        switch (loopEntry.Type)
                        {
                            // 是否执行成功 布尔型
                            case LanguageKey.ExtractFilePathInfoAction_IsExtractSuccessVariableName:
                                loopEntry.Value = false;
                                break;
                            default:
                                break;
                        }
                    }
                    return;
                }
            }

            // Neither a file nor a directory exists at this path, so it is treated as a file name
            // without its extension.
            if (!LongPathFile.Exists(resFilePath) && !LongPathDirectory.Exists(resFilePath))
            {
                // 确定文件名字
                var directoryInfo = Path.GetDirectoryName(resFilePath);
                // For "C:\a\report" this gives directory "C:\a" and name "report", which is then
                // matched against extension-less names of the listed files.
                var name = Path.GetFileName(resFilePath);

                // 遍历当前目录的所有文件
                var allFiles = new System.Collections.Generic.List<ZetaLongPaths.ZlpFileInfo>();
                // Fills allFiles with the entries that FileUtil.GetDirector returns for the
                // directory; the null second argument is passed as it stands.
                FileUtil.GetDirector(directoryInfo, null, ref allFiles);
                // Takes the first match, so with "report.txt" and "report.csv" both present, the
                // result depends on the order of allFiles.
                var tmpFile = allFiles.FirstOrDefault(x => x.NameWithoutExtension == name);

                // 同名文件存在则赋值。
                if (tmpFile != null)
                {
                    // From here on the resolved full path of the matched file is used instead of
                    // the path that was entered.
                    resFilePath = tmpFile.OriginalPath;
                }
                else
                {
                    // No file matched the base name, so the action throws or ends with success
                    // false, in the same way as for a blank path.
                    if (resIsThrowException)
                    {
                        throw new Exception();
                    }
                    else
                    {
                        foreach (var loopEntry in this.OutputVariables)
                        {
                            switch (loopEntry.Type)
                            {
                                // 是否执行成功 布尔型
                                case LanguageKey.ExtractFilePathInfoAction_IsExtractSuccessVariableName:
                                    loopEntry.Value = false;
                                    break;
                                default:
                                    break;
                            }
                        }
                        return;
                    }
                }
            }
            // Every branch below reads name, extension and directory from this one FileInfo of the
            // resolved path.
            var fileInfo = new FileInfo(resFilePath);
            // An extract type that matches no case falls to default, so no output is written and
            // success stays false.
            switch (key)
            {
                // 提取文件信息
                case LanguageKey.ExtractFilePathInfoAction_FileInfoExtractPathTypeInputVariableName:
                    #region
                    foreach (var loopEntry in this.OutputVariables)
                    {
                        switch (loopEntry.Type)
                        {
                            // 是否执行成功 布尔型
                            case LanguageKey.ExtractFilePathInfoAction_IsExtractSuccessVariableName:
                                loopEntry.Value = true;
                                break;
                            // 文件全名 文本型
                            case LanguageKey.ExtractFilePathInfoAction_FilenameWithCompleteInfoOutputVariableName:
                                loopEntry.Value = fileInfo.Name;
                                break;
                            // 文件名称 文本型
                            case LanguageKey.ExtractFilePathInfoAction_FilenameOutputVariableName:
                                // Strips the extension text from the name: "report.txt" has
                                // Extension ".txt" and yields "report"; a name with no extension
                                // is returned unchanged.
                                loopEntry.Value = !string.IsNullOrEmpty(fileInfo.Extension)
                                                      ? fileInfo.Name.Replace(fileInfo.Extension, "")
                                                      : fileInfo.Name;
                                break;
                            // 文件所在的文件夹 文本型
                            case LanguageKey.ExtractFilePathInfoAction_PathOfFileOutputVariableName:
                                // The full path of the containing folder, for example "C:\a" for
                                // "C:\a\report.txt".
                                loopEntry.Value = fileInfo.Directory.FullName;
                                break;
                            // 文件后缀名 文本型
                            case LanguageKey.ExtractFilePathInfoAction_FilePathSuffixOutputVariableName:
                                loopEntry.Value = fileInfo.Extension;
                                break;
                        }
                    }
                    break;
                    #endregion
                // 复制文件到指定文件夹
                case LanguageKey.ExtractFilePathInfoAction_ExtractBaseNameExtractPathTypeInputVariableName:
                    #region
                    {
                        // The target folder input is evaluated only for this extract type.
                        var directoryPath = ExpressionUtil.GetValue(
                            this.InputVariables,
                            LanguageKey.ExtractFilePathInfoAction_ExtractBaseNameDirectoryPathInputVariableName,
                            this.Id)?.ToString();

                        // A blank or whitespace-only folder throws or returns with success still
                        // false from the reset.
                        if (string.IsNullOrEmpty(directoryPath?.Trim()))
                        {
                            if (resIsThrowException)
                            {
                                throw new Exception();
                            }
                            else
                            {
                                return;
                            }
                        }

                        // Creates the target folder, including long paths, so the write below does
                        // not fail on a missing folder.
                        if (!LongPathDirectory.Exists(directoryPath))
                        {
                            LongPathDirectory.Create(directoryPath);
                        }

                        // Copies by reading the whole file into memory and writing it back, so
                        // memory use grows with the size of the file.
                        var fileBytes = File.ReadAllBytes(resFilePath);
                        // Joins with a literal backslash: folder "D:\out" and "report.txt" give
                        // "D:\out\report.txt"; a folder that already ends in "\" gets a doubled
                        // separator. WriteAllBytes replaces any file already there.
                        var resultPath = string.Concat(directoryPath, @"\", fileInfo.Name);
                        File.WriteAllBytes(resultPath, fileBytes);

                        foreach (var loopEntry in this.OutputVariables)
                        {
                            switch (loopEntry.Type)
                            {
                                // 是否执行成功 布尔型
                                case LanguageKey.ExtractFilePathInfoAction_IsExtractSuccessVariableName:
                                    loopEntry.Value = true;
                                    break;
                                // 提取文件路径 文本型
                                case LanguageKey.ExtractFilePathInfoAction_ExtractFilePathOfTempDirectoryOutputVariableName:
                                    loopEntry.Value = resultPath;
                                    break;
                            }
                        }
                    }
                    break;
                    #endregion
                // 以新后缀名复制文件
                case LanguageKey.ExtractFilePathInfoAction_FilePathSuffixExtractPathTypeInputVariableName:
                    #region
                    {
                        // The new extension is evaluated only for this extract type.
                        var newFilePathSuffix = ExpressionUtil.GetValue(
                            this.InputVariables,
                            LanguageKey.ExtractFilePathInfoAction_FilePathSuffixInputVariableName,
                            this.Id)?.ToString();

                        // The trimmed suffix must start with a dot, so "bak" is rejected while
                        // ".bak" passes; the untrimmed value is what gets appended below.
                        if (string.IsNullOrEmpty(newFilePathSuffix?.Trim()) || newFilePathSuffix.Trim().Substring(0, 1) != ".")
                        {
                            if (resIsThrowException)
                            {
                                throw new Exception();
                            }
                            else
                            {
                                return;
                            }
                        }

                        var fileBytes = File.ReadAllBytes(resFilePath);
                        // Keeps the source folder and base name: "C:\a\report.txt" with ".bak"
                        // becomes "C:\a\report.bak", written next to the original.
                        var resultPath = string.Concat(
                            fileInfo.Directory.FullName, 
                            @"\", 
                            string.IsNullOrEmpty(fileInfo.Extension) ? fileInfo.Name : fileInfo.Name.Replace(fileInfo.Extension, ""), 
                            newFilePathSuffix);

                        File.WriteAllBytes(resultPath, fileBytes);

                        foreach (var loopEntry in this.OutputVariables)
                        {
                            switch (loopEntry.Type)
                            {
                                // 是否执行成功 布尔型
                                case LanguageKey.ExtractFilePathInfoAction_IsExtractSuccessVariableName:
                                    loopEntry.Value = true;
                                    break;
                                // 提取文件路径 文本型
                                case LanguageKey.ExtractFilePathInfoAction_ExtractFilePathOfTempDirectoryOutputVariableName:
                                    loopEntry.Value = resultPath;
                                    break;
                            }
                        }
                    }
                    break;
                    #endregion
                // 以新文件名复制文件
                case LanguageKey.ExtractFilePathInfoAction_ExtractSuffixExtractPathTypeInputVariableName:
                    #region
                    {
                        // The new file name is evaluated only for this extract type; it must
                        // include any extension wanted, as nothing is appended.
                        var newFileName = ExpressionUtil.GetValue(
                            this.InputVariables,
                            LanguageKey.ExtractFilePathInfoAction_ExtractSuffixAddNameInputVariableName,
                            this.Id)?.ToString();

                        // A blank or whitespace-only name throws or returns with success left
                        // false.
                        if (string.IsNullOrEmpty(newFileName?.Trim()))
                        {
                            if (resIsThrowException)
                            {
                                throw new Exception();
                            }
                            else
                            {
                                return;
                            }
                        }

                        var fileBytes = File.ReadAllBytes(resFilePath);
                        // The copy stays in the source folder: "C:\a\report.txt" with "copy.txt"
                        // becomes "C:\a\copy.txt".
                        var resultPath = string.Concat(
                            fileInfo.Directory.FullName,
                            @"\",
                            newFileName);

                        File.WriteAllBytes(resultPath, fileBytes);

                        foreach (var loopEntry in this.OutputVariables)
                        {
                            switch (loopEntry.Type)
                            {
                                // 是否执行成功 布尔型
                                case LanguageKey.ExtractFilePathInfoAction_IsExtractSuccessVariableName:
                                    loopEntry.Value = true;
                                    break;
                                // 提取文件路径 文本型
                                case LanguageKey.ExtractFilePathInfoAction_ExtractFilePathOfTempDirectoryOutputVariableName:
                                    loopEntry.Value = resultPath;
                                    break;
                            }
                        }
                    }
                    break;
                    #endregion

                // Unmatched extract types write no outputs, so the success output keeps the false
                // value set at the start.
                default: break;
            }
        }

    }
}
