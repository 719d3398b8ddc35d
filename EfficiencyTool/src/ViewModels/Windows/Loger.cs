/*
 * Appends timestamped lines to log.txt in the current working directory; the exception and object
 * overloads route through the format overload, whose try block discards any formatting or file
 * error.
 */
using CommonRegister.Helpers;
using System;
using System.IO;

namespace EfficiencyTool.ViewModels.Windows
{
    public class Loger : ILog
    {
        private string filePath;
        public void WriteExceptionLog(string exceptionTitle, Exception ex)
        {
            WriteLog("Exception:"+exceptionTitle+"——"+ex.Message);
        }
        public void WriteLog(string format, params object[] args)
        {
            try
            {
                string p = format;

                // Formatting only runs when args are given, so braces in a plain message, as from
                // WriteLog(object), are written literally.
                if (args != null && args.Length > 0)
                {
                    p = string.Format(format, args);
                }
                File.AppendAllText(filePath,DateTime.Now.ToString("MM-dd HH:mm:ss.fff") + "   " + p + "\n");
            }
            catch (Exception)
            {

            }
        }
        public void WriteLog(object obj)
        {
            WriteLog(obj.ToString(), new object[0]);
        }
        public Loger()
        {
            filePath = "log.txt";
        }
    }
}
