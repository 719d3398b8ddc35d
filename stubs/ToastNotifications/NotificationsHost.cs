// Stand-in for the ToastNotifications library (not served by NuGet here): the members this project calls.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ToastNotifications.Core;

namespace ToastNotifications
{
    /// <summary>
    /// The window of a notifier's toasts; used on the notifier's dispatcher only.
    /// </summary>
    internal class NotificationsHost
    {
        private readonly NotifierConfiguration _configuration;
        private readonly Dispatcher _dispatcher;
        private readonly List<INotification> _shown = new List<INotification>();
        private readonly StackPanel _panel = new StackPanel();
        private Window _window;

        public NotificationsHost(NotifierConfiguration configuration, Dispatcher dispatcher)
        {
            _configuration = configuration;
            _dispatcher = dispatcher;
        }

        private Window Parent
        {
            get
            {
                var parent = _configuration.Parent?.Invoke() as DependencyObject;
                return parent as Window ?? (parent == null ? null : System.Windows.Window.GetWindow(parent));
            }
        }

        public void Show(INotification notification)
        {
            var part = (FrameworkElement)notification.DisplayPart;
            var options = (notification as NotificationBase)?.Options;
            if (options?.NotificationClickAction != null)
            {
                part.MouseLeftButtonUp += (s, e) => options.NotificationClickAction((NotificationBase)notification);
            }
            if (_shown.Count >= _configuration.MaximumNotificationCount)
            {
                Close(_shown[0]);
            }
            _shown.Add(notification);
            _panel.Children.Add(part);
            ToastWindow().Show();
            Place();

            // The toast stays while the mouse is over it, when its options ask for that.
            var timer = new DispatcherTimer(DispatcherPriority.Normal, _dispatcher) { Interval = _configuration.Lifetime };
            timer.Tick += (s, e) =>
            {
                if (!(part.IsMouseOver && (options?.FreezeOnMouseEnter ?? false)))
                {
                    timer.Stop();
                    Close(notification);
                }
            };
            timer.Start();
        }

        public void Close(INotification notification)
        {
            if (_shown.Remove(notification))
            {
                _panel.Children.Remove((UIElement)notification.DisplayPart);
            }
            if (_shown.Count == 0)
            {
                _window?.Hide();
            }
        }

        public void Dispose()
        {
            _window?.Close();
        }

        private Window ToastWindow()
        {
            if (_window == null)
            {
                _window = new Window
                {
                    WindowStyle = WindowStyle.None,
                    AllowsTransparency = true,
                    Background = null,
                    ShowInTaskbar = false,
                    ShowActivated = false,
                    Topmost = true,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    Content = _panel,
                };
                var parent = Parent;
                if (parent != null && parent.IsLoaded)
                {
                    // An owned window closes with its owner; the next toast makes a new one.
                    _window.Owner = parent;
                }
                _window.SizeChanged += (s, e) => Place();
                _window.Closed += (s, e) =>
                {
                    ((Window)s).Content = null;
                    _panel.Children.Clear();
                    _shown.Clear();
                    _window = null;
                };
            }
            return _window;
        }

        private void Place()
        {
            var parent = Parent;
            var area = parent != null && parent.IsLoaded
                ? new Rect(parent.Left, parent.Top, parent.ActualWidth, parent.ActualHeight)
                : SystemParameters.WorkArea;
            var corner = _configuration.Corner;
            var right = corner == Corner.TopRight || corner == Corner.BottomRight;
            var bottom = corner == Corner.BottomRight || corner == Corner.BottomLeft;
            _window.Left = right ? area.Right - _window.ActualWidth - _configuration.OffsetX : area.Left + _configuration.OffsetX;
            _window.Top = bottom ? area.Bottom - _window.ActualHeight - _configuration.OffsetY : area.Top + _configuration.OffsetY;
        }
    }
}
