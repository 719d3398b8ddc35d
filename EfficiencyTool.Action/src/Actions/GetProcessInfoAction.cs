/*
 * Finds processes by numeric ID or by name and writes facts about them into output variables by
 * type. Input that parses as an integer is tried only as a process ID; any other text is matched
 * by process name. The existence flags only report whether anything was found, while the ID,
 * executable path, window handle, window title and start time all come from the first match. The
 * Switch input decides whether an empty input or a failed path read throws or is quietly skipped.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.WinApis;
using System;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    public class GetProcessInfoAction : ActionBase
    {
        public override ActionType ActionType => ActionType.GetProcessInfo;

        public override void Excute()
        {
            // Logging is on only when the Switch value stringifies to exactly "True".
            var showlog = "True".Equals(InputVariables.FirstOrDefault(x => LanguageKey.Switch.Equals(x.Type))?.Value?.ToString());

            var processNameOrId = ExpressionUtil.GetValue(this.InputVariables, LanguageKey.ProcessNameOrId, this.Id, failedStop: showlog)?.ToString();

            // With logging on, an empty input throws a blank exception; otherwise the method
            // returns without assigning any output.
            if (string.IsNullOrEmpty(processNameOrId))
            {
                if (showlog)
                    throw new Exception("");

                return;
            }

            var processes = new System.Collections.Generic.List<System.Diagnostics.Process>();

            // For example, "1234" is looked up only as PID 1234, and if no such process is
            // running, the exception from GetProcessById is swallowed and the list stays empty.
            // "notepad" goes straight to the lookup by name.
            if (int.TryParse(processNameOrId, out int pid))
            {
                try
                {
                    processes.Add(System.Diagnostics.Process.GetProcessById(pid));
                }
                catch
                {
                }
                if (processes == null)
                    processes = System.Diagnostics.Process.GetProcessesByName(processNameOrId).ToList();
            }
            else
                processes = System.Diagnostics.Process.GetProcessesByName(processNameOrId).ToList();

            if (processes == null)
            {
                if (showlog)
                    throw new Exception();
                else
                {
                    var exists = this.OutputVariables.FirstOrDefault(x => LanguageKey.IsExists.Equals(x.Type));
                    if (exists != null)
                        exists.Value = false;
                    return;
                }
            }

            foreach (var outputVariable in OutputVariables)
            {
                switch (outputVariable.Type)
                {
                    case LanguageKey.IsExists:
                        // Both IsExists and IsRunning are true when at least one process matched,
                        // and false when the list is empty.
                        outputVariable.Value = processes.Count > 0;
                        break;
                    case LanguageKey.ProcessList:
                        outputVariable.Value = processes;
                        break;
                    case LanguageKey.IsRunning:
                        outputVariable.Value = processes.Count > 0;
                        break;
                    case LanguageKey.ProcessId:
                        // Gives null when nothing matched, through the null-conditional access.
                        outputVariable.Value = processes.FirstOrDefault()?.Id;
                        break;
                    case LanguageKey.ProcessPath:
                        {
                            // continue moves on to the next output variable and leaves this one
                            // unassigned.
                            if (processes.Count <= 0)
                                continue;

                            // Opens the first match with full access rights and reads its file
                            // name into a 256-character buffer; the zero module handle asks for
                            // the process's main executable.
                            var processHandle = Kernel32.OpenProcess(WinapiConstant.PROCESS_ALL_ACCESS, 0, processes.First().Id);
                            var path = new System.Text.StringBuilder(256);
                            var success = Psapi.GetModuleFileNameEx(processHandle, IntPtr.Zero, path, path.Capacity);

                            // When the read fails, this output is skipped if logging is off; if
                            // logging is on, an exception carrying the GetFileInfoError key text
                            // is thrown.
                            if (!success)
                            {
                                if (!showlog)
                                    continue;

                                throw new Exception(LanguageKey.GetFileInfoError.ToString());
                            }
                            outputVariable.Value = path.ToString();
                            break;
                        }
                    case LanguageKey.WindowHandle:
                        // Like the next two cases, this reads from the first matched process only,
                        // or gives null when nothing matched.
                        outputVariable.Value = processes.FirstOrDefault()?.MainWindowHandle;
                        break;
                    case LanguageKey.WindowTitle:
                        outputVariable.Value = processes.FirstOrDefault()?.MainWindowTitle;
                        break;
                    case LanguageKey.StartTime:
                        outputVariable.Value = processes.FirstOrDefault()?.StartTime;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
