// Stand-in for the ToastNotifications library (not served by NuGet here): the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ToastNotifications.Core;

namespace ToastNotifications
{
    /// <summary>
    /// Shows toasts in a borderless top-most window, newest last, each for the configured lifetime
    /// (longer while the mouse holds it). The work is done on the configured dispatcher, or on the
    /// one of the thread that made the notifier.
    /// </summary>
    public class Notifier : IDisposable
    {
        private readonly NotifierConfiguration _configuration = new NotifierConfiguration();
        private readonly Dispatcher _dispatcher;
        private readonly List<INotification> _shown = new List<INotification>();
        private Window _window;
        private StackPanel _panel;
        private int _lastId;

        public Notifier(Action<NotifierConfiguration> configureAction)
        {
            configureAction?.Invoke(_configuration);
            _dispatcher = _configuration.Dispatcher ?? Dispatcher.CurrentDispatcher;
        }

        public void Notify<TNotification>(Func<TNotification> createNotification) where TNotification : INotification
        {
            _dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Show(createNotification())));
        }

        public void ClearMessages()
        {
            _dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                foreach (var notification in _shown.ToList())
                {
                    Close(notification);
                }
            }));
        }

        public void Close(INotification notification)
        {
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Close(notification)));
                return;
            }
            if (_shown.Remove(notification))
            {
                _panel.Children.Remove((UIElement)notification.DisplayPart);
            }
            if (_shown.Count == 0 && _window != null)
            {
                _window.Hide();
            }
        }

        public void Dispose()
        {
            _dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                _window?.Close();
                _window = null;
                _shown.Clear();
            }));
        }

        private void Show(INotification notification)
        {
            notification.Id = ++_lastId;
            notification.Bind(this);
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
            EnsureWindow();
            _panel.Children.Add(part);
            _window.Show();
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

        private void EnsureWindow()
        {
            if (_window != null)
            {
                return;
            }
            _panel = new StackPanel();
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
            if (_configuration.ParentWindow != null && _configuration.ParentWindow.IsLoaded)
            {
                _window.Owner = _configuration.ParentWindow;
            }
            _window.SizeChanged += (s, e) => Place();
        }

        private void Place()
        {
            var parent = _configuration.ParentWindow;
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
