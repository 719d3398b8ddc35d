using System.Windows.Controls;

namespace ScreenshotOCRCommon.Views
{
    public partial class HomePage : Page
    {
        public HomePage()
        {
            InitializeComponent();
        }
    }
}
