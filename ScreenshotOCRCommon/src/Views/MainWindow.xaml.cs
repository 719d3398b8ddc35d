using System.Windows;
using System.Windows.Input;
using ScreenshotOCRCommon.ViewModels;

namespace ScreenshotOCRCommon.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the loaded frame to the view model, which navigates it.
        /// </summary>
        private void Frame_Loaded(object sender, RoutedEventArgs e)
        {
            ((ICommand)MainWindowVM.Instance.ExecuteFrameLoaded).Execute(sender);
        }
    }
}
