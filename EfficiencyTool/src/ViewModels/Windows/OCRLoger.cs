/*
 * Appends timestamped lines to a text file, with the exception and object overloads passing their
 * text through the formatting WriteLog.
 */
using System;
using System.IO;
using ScreenshotOCRCommon.Heplers;
using System.Collections.Concurrent;

namespace EfficiencyTool.ViewModels.Windows
{
    public class OCRLoger : ILog
    {
        private string Path;
        public void WriteExceptionLog(string exceptionTitle, Exception ex)
        {
            this.WriteLog("Exception:" + exceptionTitle + "——" + ex.Message);
        }

        public void WriteLog(string format, params object[] args)
        {
            // Any formatting or file error is caught and dropped, so a logging call never throws.
            try
            {
                string s = format;
                // Formatting runs only when arguments are given, so a plain message containing
                // braces is written unchanged.
                if (args != null && args.Length != 0)
                {
                    s = String.Format(format, args);
                }
                File.AppendAllText(Path, $"{DateTime.Now.ToString("MM-dd HH:mm:ss.fff")}   {s}\n");
            }
            catch (Exception)
            {

            }
        }

        public void WriteLog(object obj)
        {
            this.WriteLog(obj.ToString());
        }

        public OCRLoger()
        {
            // A relative name, resolved against the process's current directory.
            Path = "OCRLog.txt";
        }
    }
}
