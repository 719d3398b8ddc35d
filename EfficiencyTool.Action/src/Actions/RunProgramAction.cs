/*
 * Launches the file named by the Path input, trying up to three locations in turn. It first copies
 * the file into an lnk folder under the user's documents. It then tries to open the original, then
 * the copy, then, for a .lnk shortcut, the shortcut's target, switched between the 64-bit and x86
 * Program Files folders when that target is missing. A FileIsNotExit error is thrown when the file
 * is missing or the last attempt fails.
 */
using System;
using System.IO;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Utils;
using Microsoft.Experimental.IO;
using Microsoft.WindowsAPICodePack.Shell;

namespace EfficiencyTool.Action.Actions
{
    public class RunProgramAction : ActionBase
    {
        public override ActionType ActionType
        {
            get { return ActionType.RunProgram; }
        }

        public override void Excute()
        {
            var fileName = "";

            var path = InputVariables.FirstOrDefault(x => LanguageKey.Path.Equals(x.Type));

            // Without a Path input the step ends quietly, with no error and nothing opened.
            if (path == null)
            {
                return;
            }
            if (LanguageKey.Path.Equals(path.Type))
            {
                var obj1 = ExpressionUtil.GetValue(InputVariables, LanguageKey.Path, Id);
                fileName = obj1?.ToString();

                //判断文件是否存在
                if (!LongPathFile.Exists(fileName))
                {
                    throw new Exception(LanguageKey.FileIsNotExit.ToString());
                }
                if (
                    !Directory.Exists(FileUtil.MyDocuments + @"\lnk"))
                {
                    Directory.CreateDirectory(FileUtil.MyDocuments + @"\lnk");
                }

                // The copy keeps only the file name, so files with the same name from different
                // folders overwrite each other there; if copying fails, copydest falls back to the
                // original path.
                var copydest = FileUtil.MyDocuments + @"\lnk\" + Path.GetFileName(fileName);
                try
                {
                    LongPathFile.Copy(fileName, copydest, true);
                }
                catch
                {
                    copydest = fileName;
                }

                var run_fileName = fileName;
                // Only a .lnk file, in any letter case, gets a separate run target; for every
                // other file run_fileName stays the original path.
                var ext = Path.GetExtension(fileName);
                //快捷方式需要单独处理
                if (Equals(@".lnk", ext.ToLower()))
                {
                    var shell = (ShellLink) ShellObject.FromParsingName(fileName);

                    // app becomes the Program Files path with " (x86)" removed and app_x86 the
                    // same path with it added, so both forms are known whichever one GetFolderPath
                    // returned.
                    var app = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

                    var x86 = " (x86)";
                    app = app.Replace(x86, "");
                    var app_x86 = app + x86;
                    if (!string.IsNullOrEmpty(shell.TargetLocation))
                    {
                        run_fileName = shell.TargetLocation;
                        if (!LongPathFile.Exists(run_fileName))
                        {
                            // The x86 form is checked first because the plain path is a prefix of
                            // it; checking the plain form first would turn "Program Files (x86)"
                            // into "Program Files (x86) (x86)".
                            if (run_fileName.Contains(app_x86))
                            {
                                run_fileName = run_fileName.Replace(app_x86, app);
                            }
                            else if (run_fileName.Contains(app))

                            {
                                run_fileName = run_fileName.Replace(app, app_x86);
                            }
                        }
                    }
                }


                //执行启动文件代码片段,需要判断文件的位置
                if (FileUtil.OpenExe(fileName))
                {
                    return;
                }
                if (FileUtil.OpenExe(copydest))
                {
                    // The copy is removed after its attempt whether it opened or not, unless
                    // copydest is the original path itself.
                    if (copydest != fileName) LongPathFile.Delete(copydest);
                    return;
                }
                else
                {
                    if (copydest != fileName) LongPathFile.Delete(copydest);
                }

                if (!FileUtil.OpenExe(run_fileName))
                {
                    if (!LongPathFile.Exists(run_fileName))
                    {
                        GlobalConstant.SystemApp.Contains(run_fileName);
                        throw new Exception(LanguageKey.FileIsNotExit.ToString());
                    }
                    throw new Exception(LanguageKey.FileIsNotExit.ToString());

                }
            }
        }
    }
}
