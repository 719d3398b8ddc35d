using System;
using System.Globalization;
using System.IO;
using OcrEngine;
using ScreenshotOCRCommon.Enum;
using ScreenshotOCRCommon.Resources.language;
using ScreenshotOCRCommon.ViewModels;
using TranslationService;

namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// Recognition and translation, and the events that carry their state and text to the pages.
    /// The language models lie in RecModel/&lt;language flag&gt; under the OCR folder.
    /// </summary>
    public static class FunctionHepler
    {
        public delegate void ChangeTranslateState(TranslateState translateState);

        public delegate void TranslateSuccess(string translateResText);

        public delegate void ChangeOCRState(OCRState ocrState);

        public delegate void OCRSuccess(string ocrResText);

        /// <summary>
        /// Asks the host whether the function may run now.
        /// </summary>
        public delegate bool IsAvailable();

        public static event ChangeTranslateState ChangeTranslatestate;

        public static event TranslateSuccess Translatesuccess;

        public static event ChangeOCRState ChangeOCRstate;

        public static event OCRSuccess OCRsuccess;

        public static event IsAvailable IsOCRavailable;

        public static event IsAvailable IsTravailable;

        /// <summary>
        /// The OCR folder: models, saved choices and images.
        /// </summary>
        public static string CurrentOCRFilePath { get; private set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OCR");

        /// <summary>
        /// Where a screenshot for recognition is saved.
        /// </summary>
        public static string ScreenShotimgPath => Path.Combine(CurrentOCRFilePath, "ScreenShot.png");

        /// <summary>
        /// The image recognised last.
        /// </summary>
        public static string OCRImagPath { get; private set; }

        public static CultureInfo CultureInfo { get; private set; }

        public static string Title { get; private set; }

        public static void ChangeOCRResourcesBasePath(string path)
        {
            CurrentOCRFilePath = path;
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// The screen language and the window title of the OCR part.
        /// </summary>
        public static void SetInfos(CultureInfo info, string title)
        {
            CultureInfo = info;
            Title = title;
            Lang.CurrentLanguage = info.Name;
            MainWindowVM.Instance.CurrentLanguage = info.Name;
        }

        /// <summary>
        /// Recognises the text in the image at imgPath with the model of ocrFlag and returns it;
        /// null when none was recognised. The state and text go out through ChangeOCRstate and
        /// OCRsuccess; with isShowToast the outcome is also toasted over owner (a window, or null for
        /// the screen).
        /// </summary>
        public static string MainDoRecognition(string ocrFlag, string imgPath, CultureInfo info = null, string from = null, object owner = null, bool isShowToast = false)
        {
            if (info != null)
            {
                CultureInfo = info;
            }
            OCRImagPath = imgPath;
            SetOCRState(OCRState.Start);
            string text = null;
            try
            {
                if (IsOCRavailable == null || IsOCRavailable())
                {
                    text = TextRecognizer.Recognize(Path.Combine(CurrentOCRFilePath, "RecModel", ocrFlag ?? string.Empty), imgPath);
                }
            }
            catch (Exception e)
            {
                OCRLogHelper.WriteErrorLog($"MainDoRecognition {from} {ocrFlag} ======> {e}");
            }
            if (string.IsNullOrWhiteSpace(text))
            {
                SetOCRState(OCRState.Fail);
                if (isShowToast)
                {
                    ToastHepler.OnShowWarn(owner, Lang.GetString("RecognitionFailed"));
                }
                return null;
            }
            MainWindowVM.Instance.OCRResText = text;
            OCRsuccess?.Invoke(text);
            SetOCRState(OCRState.Success);
            if (isShowToast)
            {
                ToastHepler.OnShowSuccess(owner, Lang.GetString("RecognitionDone"));
            }
            return text;
        }

        /// <summary>
        /// Translates text into the language of toFlag; the state and text go out through
        /// ChangeTranslatestate and Translatesuccess.
        /// </summary>
        public static void MainDoTranslate(string toFlag, string text)
        {
            ChangeTranslatestate?.Invoke(TranslateState.Start);
            string result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(text) && (IsTravailable == null || IsTravailable()))
                {
                    result = Translator.Translate(text, toFlag);
                }
            }
            catch (Exception e)
            {
                OCRLogHelper.WriteErrorLog($"MainDoTranslate {toFlag} ======> {e}");
            }
            if (string.IsNullOrWhiteSpace(result))
            {
                ChangeTranslatestate?.Invoke(TranslateState.Fail);
                return;
            }
            Translatesuccess?.Invoke(result);
            ChangeTranslatestate?.Invoke(TranslateState.Success);
        }

        private static void SetOCRState(OCRState state)
        {
            MainWindowVM.Instance.OCRState = state;
            ChangeOCRstate?.Invoke(state);
        }
    }
}
