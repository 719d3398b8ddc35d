using System;

namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// Where the OCR part writes its log; the host program hands one in.
    /// </summary>
    public interface ILog
    {
        void WriteExceptionLog(string exceptionTitle, Exception ex);

        void WriteLog(string format, params object[] args);

        void WriteLog(object obj);
    }
}
