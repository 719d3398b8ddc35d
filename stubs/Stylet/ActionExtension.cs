// Stand-in for Stylet's action binding ({s:Action Method}): the part of the library the views use.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Stylet
{
    /// <summary>
    /// Calls a method of the view model by name, as a command (on a Command property) or as an
    /// event handler. A method that takes an argument (and maybe optional ones after it) gets the
    /// CommandParameter or the event args when they fit, else the DataContext of the element (for a
    /// routed event, of the element it came from, e.g. the clicked item of a menu; in an item
    /// template, the item); optional arguments take their defaults. The method is
    /// looked up on the element's DataContext and then on those of its ancestors (a context menu
    /// goes on to its placement target), so item templates and menus reach the view model.
    /// </summary>
    [MarkupExtensionReturnType(typeof(object))]
    public class ActionExtension : MarkupExtension
    {
        public ActionExtension()
        {
        }

        public ActionExtension(string method)
        {
            Method = method;
        }

        [ConstructorArgument("method")]
        public string Method { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            var element = target?.TargetObject as DependencyObject;
            if (element == null)
            {
                return this;
            }
            switch (target.TargetProperty)
            {
                case DependencyProperty _:
                    return new ActionCommand(element, Method);
                case EventInfo eventInfo:
                    return CreateHandler(eventInfo.EventHandlerType, element);
                case RoutedEvent routedEvent:
                    return CreateHandler(routedEvent.HandlerType, element);
                case MethodInfo addHandler:
                    return CreateHandler(addHandler.GetParameters()[1].ParameterType, element);
                default:
                    return CreateHandler(typeof(RoutedEventHandler), element);
            }
        }

        private Delegate CreateHandler(Type handlerType, DependencyObject element)
        {
            var invoker = new EventInvoker(element, Method);
            var invoke = typeof(EventInvoker).GetMethod(nameof(EventInvoker.Invoke));
            return Delegate.CreateDelegate(handlerType, invoker, invoke);
        }

        /// <summary>
        /// The first DataContext from the element up that has the method, and the method.
        /// </summary>
        internal static object FindTarget(DependencyObject element, string method, out MethodInfo info)
        {
            for (var node = element; node != null; node = ParentOf(node))
            {
                var context = (node as FrameworkElement)?.DataContext ?? (node as FrameworkContentElement)?.DataContext;
                info = context?.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .Where(x => x.Name == method && x.GetParameters().Skip(1).All(p => p.IsOptional))
                    .OrderByDescending(x => x.GetParameters().Length)
                    .FirstOrDefault();
                if (info != null)
                {
                    return context;
                }
            }
            info = null;
            return null;
        }

        internal static void Call(DependencyObject element, string method, object parameter)
        {
            var context = FindTarget(element, method, out var info);
            if (info != null)
            {
                var parameters = info.GetParameters();
                if (parameters.Length == 0)
                {
                    info.Invoke(context, null);
                    return;
                }
                var type = parameters[0].ParameterType;
                var value = parameter;
                if (value == null || (value is EventArgs && !type.IsInstanceOfType(value)))
                {
                    var source = (value as RoutedEventArgs)?.OriginalSource as DependencyObject ?? element;
                    value = (source as FrameworkElement)?.DataContext ?? (source as FrameworkContentElement)?.DataContext;
                }
                if (value != null && !type.IsInstanceOfType(value))
                {
                    value = type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type);
                }
                // Further parameters are optional: they take their defaults.
                var arguments = parameters.Select(DefaultOf).ToArray();
                arguments[0] = value;
                info.Invoke(context, arguments);
                return;
            }
            throw new MissingMethodException($"No DataContext of {element} has a method {method}");
        }

        private static object DefaultOf(ParameterInfo parameter)
        {
            var value = parameter.DefaultValue;
            var type = Nullable.GetUnderlyingType(parameter.ParameterType) ?? parameter.ParameterType;
            return value != null && type.IsEnum && !type.IsInstanceOfType(value) ? Enum.ToObject(type, value) : value;
        }

        private static DependencyObject ParentOf(DependencyObject node)
        {
            if (node is ContextMenu menu)
            {
                return menu.PlacementTarget;
            }
            if (node is Popup popup)
            {
                return popup.PlacementTarget;
            }
            var parent = node is Visual ? VisualTreeHelper.GetParent(node) : null;
            return parent ?? LogicalTreeHelper.GetParent(node);
        }

        private class EventInvoker
        {
            private readonly DependencyObject _element;
            private readonly string _method;

            public EventInvoker(DependencyObject element, string method)
            {
                _element = element;
                _method = method;
            }

            public void Invoke(object sender, EventArgs e)
            {
                Call(_element, _method, e);
            }
        }
    }

    /// <summary>
    /// The command an {s:Action} on a Command property gives.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private readonly DependencyObject _element;
        private readonly string _method;

        public ActionCommand(DependencyObject element, string method)
        {
            _element = element;
            _method = method;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// A bool property named Can + the method name on the view model guards the command.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            var target = ActionExtension.FindTarget(_element, _method, out _);
            var guard = target?.GetType().GetProperty("Can" + _method, typeof(bool));
            return guard == null || (bool)guard.GetValue(target);
        }

        public void Execute(object parameter)
        {
            ActionExtension.Call(_element, _method, parameter);
        }
    }
}
