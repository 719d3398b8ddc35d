/*
 * Runs a file open, save or read step chosen by the Action input and reports the outcome through
 * the step's output variables. File type, directory, selectable types and Base64 content are
 * resolved up front and passed to FileUtil. The chosen paths are then copied into the Result,
 * SelectFile and SaveFile outputs. A null result from FileUtil throws only when the switch input
 * is "True"; otherwise the step reports failure.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    public class SelectFileAction : ActionBase
    {
        public override ActionType ActionType => ActionType.SelectFile;

        public override void Excute()
        {
            var quickMode = "True";
            // Errors are raised only when the Switch input's value prints exactly as "True".
            var isThrowException = quickMode.Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Switch)?.Value?.ToString());
            // The Action input's value is converted to a LanguageKey; a key other than the three
            // handled below leaves success false, files empty and the save path null.
            var action = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Action).Value.ToEnum<LanguageKey>();
            var typeKey = ExpressionUtil.GetValue(InputVariables, LanguageKey.FileType, Id, VariableValueType.Basics, isThrowException)?.ToString();
            var fileFullPath = ExpressionUtil.GetValue(InputVariables, LanguageKey.FileFullPath, Id, VariableValueType.Basics, isThrowException)?.ToString();
            //选择文件时的类型
            var selectedTypeKeys = ExpressionUtil.GetValue(InputVariables, LanguageKey.SelectFileType, Id, VariableValueType.Basics, isThrowException)?.ToString();
            var fileDir = ExpressionUtil.GetValue(InputVariables, LanguageKey.FileDir, Id, VariableValueType.Basics, isThrowException)?.ToString();
            var content = ExpressionUtil.GetValue(InputVariables, LanguageKey.ContentBase64, Id, VariableValueType.Basics, isThrowException)?.ToString();
            string saveFilePath = null;
            var sucess = false;
            List<string> files = new List<string>();
            switch (action)
            {
                case LanguageKey.FileOpen:
                    // FileOpen and FileRead call the same OpenFile method and differ only in its
                    // last argument.
                    var fileInfos = FileUtil.OpenFile(typeKey, fileDir, selectedTypeKeys, content, true);
                    if (fileInfos == null && isThrowException)
                        throw new Exception(LanguageUtil.GetValue(LanguageKey.NotSelectFile));
                    else if (fileInfos != null)
                    {
                        // Every returned entry is kept as a full path, so FileOpen can report
                        // several files.
                        files = fileInfos.Select(x => x.FullName).ToList();
                        sucess = true;
                    }
                    break;

                case LanguageKey.FileSave:
                    var fileInfo = FileUtil.SaveFile(typeKey, fileDir, selectedTypeKeys, content);
                    if (fileInfo == null && isThrowException)
                        throw new Exception(LanguageUtil.GetValue(LanguageKey.NotSelectFile));
                    else if (fileInfo != null)
                    {
                        saveFilePath = fileInfo.FullName;
                        sucess = true;
                    }
                    break;

                case LanguageKey.FileRead:
                    fileInfos = FileUtil.OpenFile(typeKey, fileDir, selectedTypeKeys, content, false);
                    if (fileInfos == null && isThrowException)
                        throw new Exception(LanguageUtil.GetValue(LanguageKey.NotSelectFile));
                    else if (fileInfos != null)
                    {
                        // FileRead keeps only the first returned entry and reports it through the
                        // SaveFile output rather than SelectFile.
                        saveFilePath = fileInfos.First().FullName;
                        sucess = true;
                    }
                    break;
            }

            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.Result:
                        // Result is false whenever FileUtil returned null with the switch off.
                        item.Value = sucess;
                        break;

                    case LanguageKey.SelectFile:
                        // The list is empty rather than null for save and read actions.
                        item.Value = files;
                        break;

                    case LanguageKey.SaveFile:
                        item.Value = saveFilePath;
                        break;
                }
            }
        }
    }
}
