// Stand-in for the Stylet MVVM library (not served by NuGet here): the members this project calls.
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
            protected set => SetAndNotify(ref _screenState, value);
        }

        public bool IsActive => ScreenState == ScreenState.Active;

        // Held as object, so the class loads where WPF is missing (Mono).
        private object _view;

        public UIElement View { get => (UIElement)_view; private set => _view = value; }

        public object Parent { get; set; }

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
        /// Closes the window showing this screen, as RequestClose.
        /// </summary>
        public void Close(bool? dialogResult)
        {
            RequestClose(dialogResult);
        }

        /// <summary>
        /// Closes the window showing this screen; a dialog returns dialogResult.
        /// </summary>
        public virtual void RequestClose(bool? dialogResult = null)
        {
            var window = View as Window ?? (View != null ? Window.GetWindow(View) : null);
            if (window != null)
            {
                if (dialogResult != null && System.Windows.Interop.ComponentDispatcher.IsThreadModal)
                {
                    window.DialogResult = dialogResult;
                }
                else
                {
                    window.Close();
                }
                return;
            }
            Close();
        }

        protected virtual void OnViewLoaded()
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
