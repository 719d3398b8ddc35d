// Stand-in for the Stylet MVVM library (not served by NuGet here): the container the bootstrapper
// builds view models with.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StyletIoC
{
    public interface IContainer
    {
        T Get<T>();
    }

    /// <summary>
    /// Binds a service to the type that serves it.
    /// </summary>
    public class BindingSyntax
    {
        private readonly StyletIoCBuilder _builder;
        private readonly Type _service;

        internal BindingSyntax(StyletIoCBuilder builder, Type service)
        {
            _builder = builder;
            _service = service;
        }

        /// <summary>
        /// Each request builds a new TImplementation.
        /// </summary>
        public BindingSyntax To<TImplementation>()
        {
            _builder.Bindings[_service] = new Binding(typeof(TImplementation), false);
            return this;
        }

        /// <summary>
        /// Every request answers the same instance.
        /// </summary>
        public void InSingletonScope()
        {
            _builder.Bindings[_service] = new Binding(_builder.Bindings.TryGetValue(_service, out var b) ? b.Implementation : _service, true);
        }
    }

    internal class Binding
    {
        public Binding(Type implementation, bool singleton)
        {
            Implementation = implementation;
            Singleton = singleton;
        }

        public Type Implementation { get; }

        public bool Singleton { get; }

        public object Instance { get; set; }
    }

    public class StyletIoCBuilder
    {
        internal Dictionary<Type, Binding> Bindings { get; } = new Dictionary<Type, Binding>();

        public BindingSyntax Bind<TService>() => Bind(typeof(TService));

        public BindingSyntax Bind(Type service) => new BindingSyntax(this, service);

        public IContainer BuildContainer() => new Container(new Dictionary<Type, Binding>(Bindings));
    }

    /// <summary>
    /// Builds a type through its public constructor with the most parameters, each parameter taken
    /// from the container; an unbound concrete type is built the same way.
    /// </summary>
    internal class Container : IContainer
    {
        private readonly Dictionary<Type, Binding> _bindings;

        public Container(Dictionary<Type, Binding> bindings)
        {
            _bindings = bindings;
            _bindings[typeof(IContainer)] = new Binding(typeof(Container), true) { Instance = this };
        }

        public T Get<T>() => (T)Get(typeof(T));

        public object Get(Type type)
        {
            lock (_bindings)
            {
                if (!_bindings.TryGetValue(type, out var binding))
                {
                    return Build(type);
                }
                if (!binding.Singleton)
                {
                    return Build(binding.Implementation);
                }
                return binding.Instance ?? (binding.Instance = Build(binding.Implementation));
            }
        }

        private object Build(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                throw new InvalidOperationException($"Nothing is bound to {type.FullName}");
            }
            var constructor = type.GetConstructors().OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
            {
                return Activator.CreateInstance(type);
            }
            return constructor.Invoke(constructor.GetParameters().Select(x => Get(x.ParameterType)).ToArray());
        }
    }
}
