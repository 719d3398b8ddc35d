using System;
using System.IO;
using System.Linq;

namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// Whether OCR can be set up here: a 64-bit process, and the OCR resources in place.
    /// </summary>
    public static class CheckLibHepler
    {
        public static bool IsHaveInstructionSet()
        {
            return Environment.Is64BitProcess;
        }

        public static bool IsHavelib()
        {
            return Directory.Exists(FunctionHepler.CurrentOCRFilePath)
                && Directory.EnumerateFileSystemEntries(FunctionHepler.CurrentOCRFilePath).Any();
        }
    }
}
