/*
 * Starts a program, document or shell target given by the Path input, or brings an already running
 * instance to the front, and publishes the resulting process details as output variables. Excute
 * calls ExcuteAction, which stores the started Process and its captured output in two fields that
 * Excute then reads. ExcuteAction tries Path first and falls back to PathIfPathNotExist when Path
 * cannot be used or starting it throws. Failures are swallowed unless IsThrow is "True".
 */
#region using

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;

#endregion

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    ///     运行或打开动作
    /// </summary>
    public class RunOrOpenAction : ActionBase
    {
        /// <summary>
        /// Process reported by Excute: either the running instance found for activation or the one
        /// returned by ProcessUtil.CmdHideRun.
        /// </summary>
        private Process processe;
        private string strOuput;

        /// <summary>
        ///     动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.OpenLinkOrExcute;

        /// <summary>
        ///     执行动作
        /// </summary>
        public override void Excute()
        {
            ExcuteAction();

            foreach (var tmp in OutputVariables)
            {
                switch (tmp.Type)
                {
                    case LanguageKey.IsSucessful:
                        // The lifted comparison gives false when no process was stored, so
                        // IsSucessful is false rather than null.
                        tmp.Value = processe?.Id > 0;
                        break;

                    case LanguageKey.ProcessId:
                        tmp.Value = processe?.Id;
                        break;

                    case LanguageKey.WindowHandle:
                        tmp.Value = processe?.MainWindowHandle;
                        break;

                    case LanguageKey.WindowTitle:
                        tmp.Value = processe?.MainWindowTitle;
                        break;

                    case LanguageKey.ExcuteOutput:
                        tmp.Value = strOuput;
                        break;
                }
            }
        }

        public void ExcuteAction()
        {
            //是否抛出异常
            var isThrow = "True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.IsThrow)?.Value?.ToString());
            var path = ExpressionUtil.GetValue(InputVariables, LanguageKey.Path, Id, VariableValueType.String, isThrow)?.ToString();
            var pathIfPathNotExist = ExpressionUtil.GetValue(InputVariables, LanguageKey.PathIfPathNotExist, Id, VariableValueType.String, isThrow)?.ToString();
            // With neither path there is nothing to try, so the method ends without touching the
            // fields.
            if (string.IsNullOrEmpty(path) && string.IsNullOrEmpty(pathIfPathNotExist))
            {
                return;
            }

            var args = ExpressionUtil.GetValue(InputVariables, LanguageKey.StartOption, Id, VariableValueType.String, isThrow)?.ToString();
            var isRunAsAdmin = ExpressionUtil.GetValue(InputVariables, LanguageKey.IsRunAsAdmin, Id, VariableValueType.Boolean, isThrow).TryBool();
            var isActivateIfRunning = ExpressionUtil.GetValue(InputVariables, LanguageKey.IsActivateIfRunning, Id, VariableValueType.Boolean, isThrow).TryBool();
            var processName = ExpressionUtil.GetValue(InputVariables, LanguageKey.ProcessName, Id, VariableValueType.String, isThrow)?.ToString();
            var startPath = ExpressionUtil.GetValue(InputVariables, LanguageKey.StartPath, Id, VariableValueType.String, isThrow)?.ToString();
            var isWaitAppCrash = ExpressionUtil.GetValue(InputVariables, LanguageKey.IsWaitAppCrash, Id, VariableValueType.Boolean, isThrow).TryBool();
            var userName = ExpressionUtil.GetValue(InputVariables, LanguageKey.UserName, Id, VariableValueType.String, isThrow)?.ToString();
            var password = ExpressionUtil.GetValue(InputVariables, LanguageKey.Password, Id, VariableValueType.String, isThrow)?.ToString();
            try
            {
                //已运行则激活窗口
                if (isActivateIfRunning)
                {
                    // Running instances are matched by file name without extension, so
                    // "C:\Tools\app.exe" looks for processes named "app"; the first match is used
                    // and nothing new is started.
                    var name = Path.GetFileNameWithoutExtension(path);
                    processe = Process.GetProcessesByName(name).FirstOrDefault();
                    if (processe != null)
                    {
                        // A minimized window is restored before it is brought to the front.
                        User32.ShowWindow(processe.MainWindowHandle, WinapiConstant.SW_RESTORE);
                        User32.SetForegroundWindow(processe.MainWindowHandle);
                        return;
                    }
                }

                // IsGetOut requests captured output only when some output variable consumes
                // ExcuteOutput.
                var processParameter = new ProcessParameter
                {
                    WorkingDirectory = startPath,
                    IsRunAsAdmin = isRunAsAdmin,
                    IsWaitProcessEnd = isWaitAppCrash,
                    UserName = userName,
                    Password = password,
                    IsGetOut = OutputVariables.FirstOrDefault(x => x.Type == LanguageKey.ExcuteOutput) != null
                };

                try
                {
                    // An existing file is launched directly with the StartOption text as its
                    // arguments.
                    if (File.Exists(path))
                    {
                        processParameter.FileName = path;
                        processParameter.Arguments = args;
                    }
                    else if (".exe".Equals(Path.GetExtension(path)))
                    {
                        // A missing path ending exactly in ".exe" (the comparison is
                        // case-sensitive) is still used as the program name. Existing files are
                        // preferred as arguments: StartOption first, then the fallback path;
                        // otherwise StartOption is passed as plain text.
                        processParameter.FileName = path;
                        if (File.Exists(args))
                        {
                            processParameter.Arguments = args;
                        }
                        else if (File.Exists(pathIfPathNotExist))
                        {
                            processParameter.Arguments = pathIfPathNotExist;
                        }
                        else
                        {
                            processParameter.Arguments = args;
                        }
                    }
                    else if (!string.IsNullOrEmpty(pathIfPathNotExist) && (string.IsNullOrEmpty(path) || (Path.IsPathRooted(path) && !Directory.Exists(path))))
                    {
                        // Throwing here moves control into the catch below, which launches the
                        // fallback. This happens when Path is empty, or is a rooted path that is
                        // neither an existing file nor an existing directory.
                        throw new FileNotFoundException(null, path);
                    }
                    else
                    {
                        // Anything else, such as an existing directory or a relative name, is
                        // passed to the cmd start command, which opens it with its associated
                        // handler.
                        processParameter.FileName = "cmd.exe";
                        processParameter.Arguments = $" start /B {path} {args}";
                    }

                    (processe, strOuput) = ProcessUtil.CmdHideRun(processParameter);
                }
                catch (Exception)
                {
                    //启动失败，尝试打开文档
                    if (string.IsNullOrEmpty(pathIfPathNotExist))
                    {
                        // Without a fallback, the original failure goes to the outer catch.
                        throw;
                    }

                    //判断是否是文件，如果是文件，直接打开
                    if (File.Exists(pathIfPathNotExist))
                    {
                        // Arguments keeps whatever the try block assigned before the failure.
                        processParameter.FileName = pathIfPathNotExist;
                    }
                    else
                    {
                        processParameter.FileName = "cmd.exe";
                        processParameter.Arguments = $" start /B {pathIfPathNotExist} {args}";
                    }

                    (processe, strOuput) = ProcessUtil.CmdHideRun(processParameter);
                }
            }
            catch (Exception)
            {
                // Errors from either attempt, or from the activation calls, surface only when
                // IsThrow is set; otherwise Excute still runs and reports from whatever the fields
                // hold.
                if (isThrow)
                {
                    throw;
                }
            }
        }
    }
}
