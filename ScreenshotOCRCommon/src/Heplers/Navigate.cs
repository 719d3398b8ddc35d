using System.Windows.Controls;
using ScreenshotOCRCommon.Enum;
using ScreenshotOCRCommon.Views;

namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// Shows pages in the main window's frame.
    /// </summary>
    public static class Navigate
    {
        /// <summary>
        /// Must be set by the host before NavigateTo; a null Frame throws there.
        /// </summary>
        public static Frame Frame { get; set; }

        public static void NavigateTo(PageToken token)
        {
            switch (token)
            {
                case PageToken.HomePage:
                    // Each call creates a new HomePage.
                    Frame.Navigate(new HomePage());
                    break;
            }
        }
    }
}
