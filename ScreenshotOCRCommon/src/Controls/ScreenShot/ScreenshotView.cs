using EfficiencyTool.Common.Enums;

namespace ScreenshotOCRCommon.Controls.ScreenShot
{
    /// <summary>
    /// The screenshot for recognition: the user drags a region, which becomes Image and, when
    /// isSave, the file at filePath. Cancelled, Image stays null.
    /// </summary>
    public class ScreenshotView : EfficiencyTool.Control.Windows.ScreenshotView
    {
        public ScreenshotView(string filePath, bool isSave) : base(ScreenshotType.SelectRegion, isSave, filePath)
        {
        }
    }
}
