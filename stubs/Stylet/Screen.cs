// Stand-in for the Stylet MVVM library (not served by NuGet here): the members this project calls.
using System.Threading.Tasks;
using System.Windows;

namespace Stylet
{
    public enum ScreenState
    {
        Initial,
        Active,
        Deactivated,
        Closed
    }

    /// <summary>
    /// A view model with a view and a life cycle: activated when its window shows, closed when it
    /// closes.
    /// </summary>
    public class Screen : PropertyChangedBase
    {
        private string _displayName;
        private ScreenState _screenState = ScreenState.Initial;
        private bool _initialActivated;

        public Screen()
        {
            _displayName = GetType().FullName;
        }

        public string DisplayName
        {
            get => _displayName;
            set => SetAndNotify(ref _displayName, value);
        }

        public ScreenState ScreenState
        {
            get => _screenState;
            protected set
            {
                var previous = _screenState;
                if (SetAndNotify(ref _screenState, value))
                {
                    OnStateChanged(previous, value);
                }
            }
        }

        /// <summary>
        /// The view (a UIElement), held as an object so that a view model loads where WPF does not.
        /// </summary>
        public object View { get; private set; }

        public void AttachView(UIElement view)
        {
            View = view;
            if (view is FrameworkElement element)
            {
                element.Loaded += (s, e) => OnViewLoaded();
            }
        }

        public void Activate()
        {
            if (ScreenState == ScreenState.Active)
            {
                return;
            }
            if (!_initialActivated)
            {
                _initialActivated = true;
                OnInitialActivate();
            }
            ScreenState = ScreenState.Active;
            OnActivate();
        }

        public void Deactivate()
        {
            if (ScreenState != ScreenState.Active)
            {
                return;
            }
            ScreenState = ScreenState.Deactivated;
            OnDeactivate();
        }

        public void Close()
        {
            if (ScreenState == ScreenState.Closed)
            {
                return;
            }
            Deactivate();
            ScreenState = ScreenState.Closed;
            OnClose();
        }

        /// <summary>
        /// Closes the window showing this screen; a dialog returns dialogResult.
        /// </summary>
        public virtual void RequestClose(bool? dialogResult = null)
        {
            if (View != null && CloseWindow(dialogResult))
            {
                return;
            }
            Close();
        }

        private bool CloseWindow(bool? dialogResult)
        {
            var window = View as Window ?? (View is DependencyObject element ? Window.GetWindow(element) : null);
            if (window == null)
            {
                return false;
            }
            if (dialogResult != null && System.Windows.Interop.ComponentDispatcher.IsThreadModal)
            {
                window.DialogResult = dialogResult;
            }
            else
            {
                window.Close();
            }
            return true;
        }

        protected virtual void OnViewLoaded()
        {
        }

        /// <summary>
        /// Asked before the window closes; false keeps it open.
        /// </summary>
        public virtual Task<bool> CanCloseAsync()
        {
            return Task.FromResult(true);
        }

        protected virtual void OnStateChanged(ScreenState previousState, ScreenState newState)
        {
        }

        protected virtual void OnInitialActivate()
        {
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate()
        {
        }

        protected virtual void OnClose()
        {
        }
    }
}
