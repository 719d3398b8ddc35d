using System;
using System.IO;
using System.Runtime.InteropServices;
using OcrEngine;

namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// Whether this machine can run the OCR engine.
    /// </summary>
    public static class CheckLibHepler
    {
        private const uint PF_AVX_INSTRUCTIONS_AVAILABLE = 39;

        /// <summary>
        /// Whether the processor has the AVX instructions the engine needs.
        /// </summary>
        public static bool IsHaveInstructionSet()
        {
            try
            {
                return IsProcessorFeaturePresent(PF_AVX_INSTRUCTIONS_AVAILABLE);
            }
            catch (Exception e)
            {
                OCRLogHelper.WriteErrorLog("IsHaveInstructionSet ======> " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Whether the engine's library is in place.
        /// </summary>
        public static bool IsHavelib()
        {
            return File.Exists(typeof(TextRecognizer).Assembly.Location);
        }

        [DllImport("kernel32.dll")]
        private static extern bool IsProcessorFeaturePresent(uint processorFeature);
    }
}
