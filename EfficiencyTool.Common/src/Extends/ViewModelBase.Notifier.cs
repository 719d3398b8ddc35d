using System;
using System.Runtime.CompilerServices;
using Stylet;
using ToastNotifications;

namespace EfficiencyTool.Common.Extends
{
    public partial class ViewModelBase
    {
        private static readonly ConditionalWeakTable<object, Notifier> _notifiers = new ConditionalWeakTable<object, Notifier>();
        private static readonly Lazy<Notifier> _screenNotifier = new Lazy<Notifier>(() => CreateNotifier(null));
        protected Notifier _notifier;

        /// <summary>
        /// Toasts in the top-right corner of this view model's window; of the screen while it has
        /// none.
        /// </summary>
        public Notifier Notifier => _notifier ?? (_notifier = CreateNotifier(() => View));

        /// <summary>
        /// The notifier that shows toasts in the top-right corner of owner (a window), or of the
        /// screen when owner is null.
        /// </summary>
        public static Notifier GetNotifier(object owner)
        {
            return owner == null ? _screenNotifier.Value : _notifiers.GetValue(owner, x => CreateNotifier(() => x));
        }

        private static Notifier CreateNotifier(Func<object> parent)
        {
            Notifier notifier = null;
            Execute.OnUIThreadSync(() => notifier = new Notifier(cfg =>
            {
                cfg.Parent = parent;
                cfg.Corner = Corner.TopRight;
            }));
            return notifier;
        }
    }
}
