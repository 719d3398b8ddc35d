using System.Collections.Generic;
using System.Windows.Controls;
using ScreenshotOCRCommon.ViewModels;

namespace ScreenshotOCRCommon.Views
{
    /// <summary>
    /// The OCR page: recognition language, recognised text, retry, and translation. A choice made
    /// in a language list goes to the page's command; the lists following the view model's own
    /// choice do not.
    /// </summary>
    public partial class HomePage : Page
    {
        public HomePage()
        {
            InitializeComponent();
            DataContext = HomePageVM.Instance;
        }

        private void OCRLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OCRLanguage.SelectedItem is KeyValuePair<string, string> item && item.Key != HomePageVM.Instance.SelectedOCRFlag)
            {
                HomePageVM.Instance.OCRSelectItemClickCommand.Execute(item.Key);
            }
        }

        private void TranslateLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TranslateLanguage.SelectedItem is KeyValuePair<string, string> item && item.Key != HomePageVM.Instance.SelectedTrFlag)
            {
                HomePageVM.Instance.TranslatSelectItemClickCommand.Execute(item.Key);
            }
        }
    }
}
