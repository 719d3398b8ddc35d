// Stand-in for the ToastNotifications library (not served by NuGet here): the members this project calls.
namespace ToastNotifications.Core
{
    public interface INotification
    {
        int Id { get; set; }

        NotificationDisplayPart DisplayPart { get; }

        void Bind(Notifier notifier);

        void Close();
    }
}
