namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// Toasts the OCR part asks for; the host program shows them, over owner (a window) when one
    /// is given.
    /// </summary>
    public static class ToastHepler
    {
        public delegate void ShowToast(object owner, string message);

        public static event ShowToast ShowInfo;

        public static event ShowToast ShowSuccess;

        public static event ShowToast ShowWarn;

        public static void OnShowSuccess(object owner, string message) => ShowSuccess?.Invoke(owner, message);

        public static void OnShowWarn(object owner, string message) => ShowWarn?.Invoke(owner, message);
    }
}
