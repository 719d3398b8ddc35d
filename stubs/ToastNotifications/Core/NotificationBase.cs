// Stand-in for the ToastNotifications library (not served by NuGet here): the members this project calls.
namespace ToastNotifications.Core
{
    /// <summary>
    /// A toast: its message, its options and the view (display part) that shows it.
    /// </summary>
    public abstract class NotificationBase : INotification
    {
        private Notifier _notifier;

        protected NotificationBase(string message, MessageOptions options)
        {
            Message = message;
            Options = options ?? new MessageOptions();
        }

        public int Id { get; set; }

        public string Message { get; set; }

        public MessageOptions Options { get; }

        public abstract NotificationDisplayPart DisplayPart { get; }

        public void Bind(Notifier notifier)
        {
            _notifier = notifier;
        }

        /// <summary>
        /// Takes the toast off the screen.
        /// </summary>
        public virtual void Close()
        {
            _notifier?.Close(this);
        }
    }
}
