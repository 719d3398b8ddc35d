/*
 * Runs script text from the Code input in the mode chosen by ScriptType and stores the text the
 * run returns in the ExcuteOutput variable. The Cmd mode passes the text straight to cmd.exe as
 * arguments. HideCmd and PsAndCmd hand it to two other ProcessUtil helpers. The file-based modes
 * pass it together with a Run file path whose extension matches the language. Any exception from
 * these calls is replaced by one carrying the RunFailed key.
 */
namespace EfficiencyTool.Action.Actions
{
#region using

    using System;
    using System.IO;
    using EfficiencyTool.Action.Bases;
    using EfficiencyTool.Action.Utils;
    using EfficiencyTool.Common.Enums;
    using EfficiencyTool.Common.Extends;
    using EfficiencyTool.Common.Models.Constants;
    using EfficiencyTool.Common.Models.DataStructures;
    using EfficiencyTool.Common.Utils;
    using System.Linq;

#endregion

    /// <summary>
    ///     运行脚本
    /// </summary>
    public class RunScriptAction : ActionBase
    {
        /// <summary>
        ///     动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.RunScript;

        /// <summary>
        ///     执行动作
        /// </summary>
        public override void Excute()
        {
            // Despite the name, path holds the script text itself, not a file location.
            var path = ExpressionUtil.GetValue(InputVariables, LanguageKey.Code, Id)?.ToString();
            // ScriptType is stored as text and converted to a LanguageKey that selects the case
            // below.
            var arguments = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.ScriptType).Value
                .ToEnum<LanguageKey>();
            var encoding = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Encoding).Value.ToString()
                .ToEncoding();
            var startPath = ExpressionUtil.GetValue(InputVariables, LanguageKey.StartPath, Id)?.ToString();
            // A blank or nonexistent working folder becomes an empty string, which the Run file
            // cases below treat as "use the application folder".
            if (string.IsNullOrEmpty(startPath) || !Directory.Exists(startPath))
            {
                startPath = "";
            }

            // These are plain text checks rather than expression evaluation: only the exact value
            // "True" turns these options on.
            var isRunAsAdmin = "True".Equals(
                InputVariables.FirstOrDefault(x => x.Type == LanguageKey.IsRunAsAdmin)?.Value?.ToString());
            var isWaitAppCrash = "True".Equals(
                InputVariables.FirstOrDefault(x => x.Type == LanguageKey.IsWaitAppCrash)?.Value?.ToString());
            // Stays empty when ScriptType matches none of the cases.
            var result = "";
            var runPath = "";
            ProcessParameter parameter;
            try
            {
                parameter = new ProcessParameter
                {
                    FileName = "cmd.exe",
                    Arguments = path,
                    WorkingDirectory = startPath,
                    IsRunAsAdmin = isRunAsAdmin,
                    IsWaitProcessEnd = isWaitAppCrash
                };
                switch (arguments)
                {
                    case LanguageKey.Cmd:
                        // Only the captured output, the second tuple element, is kept; the Process
                        // is discarded.
                        result = ProcessUtil.CmdHideRun(parameter).Item2;
                        break;

                    case LanguageKey.HideCmd:
                        result = ProcessUtil.CmdCloseRun(path, startPath, isRunAsAdmin, isWaitAppCrash);
                        break;

                    case LanguageKey.PsAndCmd:
                        result = ProcessUtil.CmdNotCloseRun(path, startPath, isRunAsAdmin, isWaitAppCrash);
                        break;

                    case LanguageKey.Vbs:
                        // The script text is written to Run.vbs in the working folder, overwriting
                        // any earlier file there.
                        runPath = string.IsNullOrEmpty(startPath)
                            ? $"{GlobalConstant.AppFilePath}\\Run.vbs"
                            : $"{startPath}\\Run.vbs";
                        // VBScript alone picks its helper by whether some output variable consumes
                        // ExcuteOutput, using NoVariableBatchRun when none does.
                        if (OutputVariables.FirstOrDefault(x => x.Type == LanguageKey.ExcuteOutput) == null)
                            result = ProcessUtil.NoVariableBatchRun(path, runPath, encoding, isRunAsAdmin,
                                isWaitAppCrash);
                        else
                            result = ProcessUtil.BatchRun(path, runPath, encoding, isRunAsAdmin, isWaitAppCrash);
                        break;

                    case LanguageKey.Batch:
                        // For example, a StartPath of "D:\work" gives "D:\work\Run.cmd", and an
                        // empty one gives Run.cmd under GlobalConstant.AppFilePath.
                        runPath = string.IsNullOrEmpty(startPath)
                            ? $"{GlobalConstant.AppFilePath}\\Run.cmd"
                            : $"{startPath}\\Run.cmd";
                        result = ProcessUtil.BatchRun(path, runPath, encoding, isRunAsAdmin, isWaitAppCrash);
                        break;

                    case LanguageKey.PowerShell:
                        runPath = string.IsNullOrEmpty(startPath)
                            ? $"{GlobalConstant.AppFilePath}\\Run.ps1"
                            : $"{startPath}\\Run.ps1";
                        result = ProcessUtil.BatchRun(path, runPath, encoding, isRunAsAdmin, isWaitAppCrash);
                        break;

                    case LanguageKey.AHK:
                        runPath = string.IsNullOrEmpty(startPath)
                            ? $"{GlobalConstant.AppFilePath}\\Run.ahk"
                            : $"{startPath}\\Run.ahk";
                        result = ProcessUtil.BatchRun(path, runPath, encoding, isRunAsAdmin, isWaitAppCrash);
                        break;
                }
            }
            catch (Exception)
            {
                // The message is the enum member name of RunFailed, and the original exception is
                // not attached as an inner exception.
                var tempId = LanguageKey.RunFailed;

                throw new Exception(tempId.ToString());
            }

            // Only ExcuteOutput receives a value; output variables of other types are left
            // unchanged.
            foreach (var tmp in OutputVariables)
            {
                switch (tmp.Type)
                {
                    case LanguageKey.ExcuteOutput:
                        tmp.Value = result;
                        break;
                }
            }
        }
    }
}
