using EfficiencyTool.Control.Controls;
using System.Windows.Controls;
using ToastNotifications.Core;

namespace EfficiencyTool.Control.UserControls
{
    /// <summary>
    /// Shows a CustomGlobalNotification: its icon and message in the notification's colours.
    /// </summary>
    public partial class CustomGlobalDisplayPart : UserControl, NotificationDisplayPart
    {
        public CustomGlobalDisplayPart(CustomGlobalNotification notification)
        {
            InitializeComponent();
            Notification = notification;
            DataContext = notification;
        }

        public INotification Notification { get; }
    }
}
