// Stand-in for the Stylet MVVM library (not served by NuGet here): the bootstrapper that starts an
// application with its root view model, and the loader that app.xaml declares.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using StyletIoC;

namespace Stylet
{
    public interface IBootstrapper
    {
        void Setup(Application application);
    }

    /// <summary>
    /// Runs work on a WPF dispatcher.
    /// </summary>
    public class ApplicationDispatcher : IDispatcher
    {
        private readonly Dispatcher _dispatcher;

        public ApplicationDispatcher(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void Send(Action action) => _dispatcher.Invoke(action);

        public bool IsCurrent => _dispatcher.CheckAccess();
    }

    /// <summary>
    /// Builds the container (a window manager and an event aggregator, each one for the whole
    /// application), then the root view model, and shows it.
    /// </summary>
    public abstract class Bootstrapper<TRootViewModel> : IBootstrapper where TRootViewModel : class
    {
        public Application Application { get; private set; }

        public IContainer Container { get; private set; }

        public TRootViewModel RootViewModel { get; private set; }

        public virtual void Setup(Application application)
        {
            Application = application;
            Execute.Dispatcher = new ApplicationDispatcher(application.Dispatcher);
            application.Startup += (s, e) => Start(e.Args);
            application.Exit += (s, e) => OnExit(e);
            application.DispatcherUnhandledException += (s, e) => OnUnhandledException(e);
        }

        public virtual void Start(string[] args)
        {
            var builder = new StyletIoCBuilder();
            builder.Bind<IEventAggregator>().To<EventAggregator>().InSingletonScope();
            builder.Bind<IWindowManager>().To<MessageBoxWindowManager>().InSingletonScope();
            ConfigureIoC(builder);
            Container = builder.BuildContainer();
            Configure();
            RootViewModel = Container.Get<TRootViewModel>();
            Container.Get<IWindowManager>().ShowWindow(RootViewModel);
            OnLaunch();
        }

        protected virtual void ConfigureIoC(StyletIoCBuilder builder)
        {
        }

        protected virtual void Configure()
        {
        }

        protected virtual void OnLaunch()
        {
        }

        protected virtual void OnExit(ExitEventArgs e)
        {
        }

        protected virtual void OnUnhandledException(DispatcherUnhandledExceptionEventArgs e)
        {
        }
    }

    /// <summary>
    /// The resource dictionary app.xaml declares: hands the application to its bootstrapper.
    /// </summary>
    public class ApplicationLoader : ResourceDictionary
    {
        private IBootstrapper _bootstrapper;

        public IBootstrapper Bootstrapper
        {
            get => _bootstrapper;
            set
            {
                _bootstrapper = value;
                _bootstrapper?.Setup(Application.Current);
            }
        }
    }

    public interface IMessageBoxViewModel
    {
        void Setup(string messageBoxText, string caption = null,
            MessageBoxButton buttons = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None,
            MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxResult cancelResult = MessageBoxResult.None,
            System.Collections.Generic.IDictionary<MessageBoxResult, string> buttonLabels = null,
            FlowDirection? flowDirection = null, TextAlignment? textAlignment = null);

        MessageBoxResult ClickedButton { get; }
    }

    /// <summary>
    /// Shows message boxes through the IMessageBoxViewModel the container gives, in its view; while
    /// that view model has no view, through the system message box.
    /// </summary>
    public class MessageBoxWindowManager : WindowManager
    {
        private readonly IContainer _container;

        public MessageBoxWindowManager(IContainer container)
        {
            _container = container;
        }

        public override MessageBoxResult ShowMessageBox(string messageBoxText, string caption = "",
            MessageBoxButton buttons = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None,
            MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxResult cancelResult = MessageBoxResult.None,
            System.Collections.Generic.IDictionary<MessageBoxResult, string> buttonLabels = null,
            FlowDirection? flowDirection = null, TextAlignment? textAlignment = null)
        {
            IMessageBoxViewModel viewModel = null;
            try
            {
                viewModel = _container.Get<IMessageBoxViewModel>();
            }
            catch (InvalidOperationException)
            {
            }
            if (viewModel == null || !HasView(viewModel))
            {
                return base.ShowMessageBox(messageBoxText, caption, buttons, icon, defaultResult, cancelResult, buttonLabels, flowDirection, textAlignment);
            }
            viewModel.Setup(messageBoxText, caption, buttons, icon, defaultResult, cancelResult, buttonLabels, flowDirection, textAlignment);
            Execute.OnUIThreadSync(() => ShowDialog(viewModel));
            return viewModel.ClickedButton;
        }

        private static bool HasView(object viewModel)
        {
            var name = ViewNameFor(viewModel.GetType());
            return AppDomain.CurrentDomain.GetAssemblies().Any(x => x.GetType(name, false) != null);
        }
    }
}
