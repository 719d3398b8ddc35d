// Stand-in for the ToastNotifications library (not served by NuGet here): the members this project calls.
namespace ToastNotifications.Core
{
    /// <summary>
    /// The view of one toast, a WPF element. A click on it runs the message's click action; the
    /// mouse over it keeps it on screen when its options ask for that.
    /// </summary>
    public interface NotificationDisplayPart
    {
        INotification Notification { get; }
    }
}
