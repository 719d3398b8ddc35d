// Stand-in for the ToastNotifications library (not served by NuGet here): the members this project calls.
using System;
using System.Windows.Threading;
using ToastNotifications.Core;

namespace ToastNotifications
{
    /// <summary>
    /// Shows toasts in a borderless top-most window, newest last, each for the configured lifetime
    /// (longer while the mouse holds it). Toasts are made and shown on the configured dispatcher, or
    /// on the one of the thread that made the notifier.
    /// </summary>
    public class Notifier : IDisposable
    {
        private readonly NotifierConfiguration _configuration = new NotifierConfiguration();
        private readonly Dispatcher _dispatcher;
        private NotificationsHost _host;
        private int _lastId;

        public Notifier(Action<NotifierConfiguration> configureAction)
        {
            configureAction?.Invoke(_configuration);
            _dispatcher = _configuration.Dispatcher ?? Dispatcher.CurrentDispatcher;
        }

        public void Notify<TNotification>(Func<TNotification> createNotification) where TNotification : INotification
        {
            Post(() =>
            {
                var notification = createNotification();
                notification.Id = ++_lastId;
                notification.Bind(this);
                Host().Show(notification);
            });
        }

        public void Close(INotification notification)
        {
            Post(() => _host?.Close(notification));
        }

        public void Dispose()
        {
            Post(() =>
            {
                _host?.Dispose();
                _host = null;
            });
        }

        private NotificationsHost Host()
        {
            return _host ?? (_host = new NotificationsHost(_configuration, _dispatcher));
        }

        private void Post(Action action)
        {
            _dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
        }
    }
}
