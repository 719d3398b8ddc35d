using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Text;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// Starts programs and scripts, hidden or in a console, and returns what they wrote when asked.
    /// </summary>
    public static class ProcessUtil
    {
        /// <summary>
        /// Starts the program without a window; the output is read when IsGetOut is set (not when
        /// run as administrator, which needs the shell).
        /// </summary>
        public static (Process, string) CmdHideRun(ProcessParameter parameter)
        {
            var capture = parameter.IsGetOut && !parameter.IsRunAsAdmin;
            var info = new ProcessStartInfo(parameter.FileName, parameter.Arguments ?? "")
            {
                WorkingDirectory = parameter.WorkingDirectory ?? "",
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = parameter.IsRunAsAdmin,
                RedirectStandardOutput = capture,
                RedirectStandardError = capture
            };
            if (parameter.IsRunAsAdmin)
            {
                info.Verb = "runas";
            }
            else if (!string.IsNullOrEmpty(parameter.UserName))
            {
                info.UserName = parameter.UserName;
                var password = new SecureString();
                foreach (var c in parameter.Password ?? "")
                {
                    password.AppendChar(c);
                }
                info.Password = password;
            }
            var process = Process.Start(info);
            var output = "";
            if (capture && process != null)
            {
                output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
            }
            else if (parameter.IsWaitProcessEnd)
            {
                process?.WaitForExit();
            }
            return (process, output);
        }

        /// <summary>
        /// Runs a command line hidden (cmd /c) and returns its output.
        /// </summary>
        public static string CmdCloseRun(string command, string startPath, bool isRunAsAdmin, bool isWaitAppCrash)
        {
            return CmdHideRun(new ProcessParameter
            {
                FileName = "cmd.exe",
                Arguments = "/c " + command,
                WorkingDirectory = startPath,
                IsRunAsAdmin = isRunAsAdmin,
                IsWaitProcessEnd = isWaitAppCrash,
                IsGetOut = true
            }).Item2;
        }

        /// <summary>
        /// Runs a command line in a console that stays open (cmd /k); nothing is captured.
        /// </summary>
        public static string CmdNotCloseRun(string command, string startPath, bool isRunAsAdmin, bool isWaitAppCrash)
        {
            var info = new ProcessStartInfo("cmd.exe", "/k " + command)
            {
                WorkingDirectory = startPath ?? "",
                UseShellExecute = true,
                Verb = isRunAsAdmin ? "runas" : ""
            };
            var process = Process.Start(info);
            if (isWaitAppCrash)
            {
                process?.WaitForExit();
            }
            return "";
        }

        /// <summary>
        /// Writes the script to runPath and runs it by its extension (.ps1 with PowerShell, .bat/.cmd
        /// with cmd, .vbs with cscript, others through the shell); returns its output.
        /// </summary>
        public static string BatchRun(string script, string runPath, Encoding encoding, bool isRunAsAdmin, bool isWaitAppCrash)
        {
            return RunScriptFile(script, runPath, encoding, isRunAsAdmin, isWaitAppCrash, true);
        }

        /// <summary>
        /// As BatchRun, without reading the output.
        /// </summary>
        public static string NoVariableBatchRun(string script, string runPath, Encoding encoding, bool isRunAsAdmin, bool isWaitAppCrash)
        {
            return RunScriptFile(script, runPath, encoding, isRunAsAdmin, isWaitAppCrash, false);
        }

        private static string RunScriptFile(string script, string runPath, Encoding encoding, bool isRunAsAdmin, bool isWaitAppCrash, bool getOut)
        {
            File.WriteAllText(runPath, script ?? "", encoding);
            var extension = Path.GetExtension(runPath).ToLowerInvariant();
            var parameter = new ProcessParameter
            {
                WorkingDirectory = Path.GetDirectoryName(runPath),
                IsRunAsAdmin = isRunAsAdmin,
                IsWaitProcessEnd = isWaitAppCrash,
                IsGetOut = getOut
            };
            switch (extension)
            {
                case ".ps1":
                    parameter.FileName = "powershell.exe";
                    parameter.Arguments = $"-ExecutionPolicy Bypass -File \"{runPath}\"";
                    break;
                case ".vbs":
                    parameter.FileName = "cscript.exe";
                    parameter.Arguments = $"//nologo \"{runPath}\"";
                    break;
                case ".bat":
                case ".cmd":
                    parameter.FileName = "cmd.exe";
                    parameter.Arguments = $"/c \"{runPath}\"";
                    break;
                default:
                    parameter.FileName = runPath;
                    parameter.IsRunAsAdmin = true;
                    break;
            }
            return CmdHideRun(parameter).Item2;
        }
    }
}
