using System.Collections.Generic;
using System.Windows;
using Stylet;
using ToastNotifications;

namespace EfficiencyTool.Common.Extends
{
    /// <summary>
    /// Base of the view models; the bootstrapper hands in the window manager and event aggregator.
    /// </summary>
    public class ViewModelBase : Screen
    {
        private static readonly Dictionary<object, Notifier> _notifiers = new Dictionary<object, Notifier>();

        public static IWindowManager WindowManger { get; set; }

        public static IEventAggregator EventAggregator { get; set; }

        public static bool IsAdmin { get; set; }

        /// <summary>
        /// Toasts over this view model's window; over the screen while it has none.
        /// </summary>
        public Notifier Notifier
        {
            get
            {
                Window window = null;
                Execute.OnUIThreadSync(() => window = View == null ? null : Window.GetWindow(View));
                return GetNotifier(window);
            }
        }

        /// <summary>
        /// The notifier that shows toasts in the top-right corner of owner (a window), or of the
        /// screen when owner is none. It lives as long as the window.
        /// </summary>
        public static Notifier GetNotifier(object owner)
        {
            var window = owner as Window;
            var key = (object)window ?? _notifiers;
            lock (_notifiers)
            {
                if (!_notifiers.TryGetValue(key, out var notifier))
                {
                    Execute.OnUIThreadSync(() =>
                    {
                        notifier = new Notifier(cfg =>
                        {
                            cfg.ParentWindow = window;
                            cfg.Corner = Corner.TopRight;
                        });
                        if (window != null)
                        {
                            window.Closed += (s, e) =>
                            {
                                lock (_notifiers)
                                {
                                    _notifiers.Remove(window);
                                }
                                notifier.Dispose();
                            };
                        }
                    });
                    _notifiers[key] = notifier;
                }
                return notifier;
            }
        }
    }
}
