using System.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class MessageBoxView : Window
    {
        public MessageBoxView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model only records the pressed button, so the window closes itself once the
        /// button's command has run.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new System.Action(Close));
        }
    }
}
