using System;
using System.Drawing;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool
{
    /// <summary>
    /// The screenshot tool's notice that a region was snapped.
    /// </summary>
    public static class Screenshot
    {
        public static event Action<Image> Snapped;
    }

    /// <summary>
    /// What the program does with a snapped region: it goes to the clipboard.
    /// </summary>
    public static class ScreenshotEvent
    {
        public static void Snapped(Image image)
        {
            ClipboardUtil.SetImage(image, 3, 50);
        }
    }
}
