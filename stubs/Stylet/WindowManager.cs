// Stand-in for the Stylet MVVM library (not served by NuGet here): the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Stylet
{
    public interface IWindowManager
    {
        void ShowWindow(object viewModel);

        bool? ShowDialog(object viewModel);
    }

    /// <summary>
    /// Shows a view model in its view, found by name: A.ViewModels.B.CViewModel is shown in
    /// A.Views.B.CView.
    /// </summary>
    public class WindowManager : IWindowManager, IMessageBoxManager
    {
        public void ShowWindow(object viewModel)
        {
            CreateWindow(viewModel, false).Show();
        }

        public bool? ShowDialog(object viewModel)
        {
            return CreateWindow(viewModel, true).ShowDialog();
        }

        public virtual MessageBoxResult ShowMessageBox(string messageBoxText, string caption = "",
            MessageBoxButton buttons = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None,
            MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxResult cancelResult = MessageBoxResult.None,
            IDictionary<MessageBoxResult, string> buttonLabels = null, FlowDirection? flowDirection = null,
            TextAlignment? textAlignment = null)
        {
            // Only the text, caption, buttons, icon and defaultResult reach the system box;
            // Stylet's WindowManager shows its MessageBoxView, which uses the rest too.
            return MessageBox.Show(messageBoxText, caption, buttons, icon, defaultResult);
        }

        public static string ViewNameFor(Type viewModelType)
        {
            return viewModelType.FullName.Replace("ViewModels", "Views").Replace("ViewModel", "View");
        }

        public static UIElement CreateView(object viewModel)
        {
            var name = ViewNameFor(viewModel.GetType());
            var viewType = AppDomain.CurrentDomain.GetAssemblies()
                .Select(x => x.GetType(name, false))
                .FirstOrDefault(x => x != null);
            if (viewType == null)
            {
                throw new Exception($"No view {name} for {viewModel.GetType().FullName}");
            }
            var view = (UIElement)Activator.CreateInstance(viewType);
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
            }
            (viewModel as Screen)?.AttachView(view);
            return view;
        }

        protected virtual Window CreateWindow(object viewModel, bool isDialog)
        {
            var view = CreateView(viewModel);
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            if (viewModel is Screen screen)
            {
                // A title the view sets stays; otherwise the window shows the screen's DisplayName.
                if (window.ReadLocalValue(Window.TitleProperty) == DependencyProperty.UnsetValue)
                {
                    window.SetBinding(Window.TitleProperty, new System.Windows.Data.Binding(nameof(Screen.DisplayName)) { Source = screen });
                }
                window.Activated += (s, e) => screen.Activate();
                window.Closing += (s, e) => e.Cancel = !screen.CanCloseAsync().Result;
                window.Closed += (s, e) => screen.Close();
            }
            if (isDialog)
            {
                var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive);
                if (owner != null && owner != window)
                {
                    window.Owner = owner;
                }
            }
            return window;
        }
    }
}
