// Stand-in for the OCR engine, which cannot be had here: it recognises nothing and says so.
using System;

namespace OcrEngine
{
    public static class TextRecognizer
    {
        /// <summary>
        /// The text in the image at imagePath, read with the language model in modelFolder.
        /// </summary>
        public static string Recognize(string modelFolder, string imagePath)
        {
            throw new NotSupportedException("No OCR engine is available.");
        }
    }
}
