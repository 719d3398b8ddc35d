using EfficiencyTool.Control.Controls;
using System.Windows.Controls;
using ToastNotifications.Core;

namespace EfficiencyTool.Control.UserControls
{
    /// <summary>
    /// Shows a CustomNotification: its icon and message.
    /// </summary>
    public partial class CustomDisplayPart : UserControl, NotificationDisplayPart
    {
        public CustomDisplayPart(CustomNotification notification)
        {
            InitializeComponent();
            // The view binds to the notification itself.
            Notification = notification;
            DataContext = notification;
        }

        public INotification Notification { get; }
    }
}
