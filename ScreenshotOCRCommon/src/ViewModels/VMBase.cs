namespace ScreenshotOCRCommon.ViewModels
{
    /// <summary>
    /// Base of the OCR part's view models.
    /// </summary>
    public class VMBase : TS.MvvmLight.ViewModelBase
    {
    }
}
