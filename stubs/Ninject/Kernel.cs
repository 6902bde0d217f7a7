// Replacement for Ninject (not served here): a small dependency-injection kernel with the members
// the BrareTra hosts call: Bind/To/ToSelf/ToMethod/ToConstant, singleton, transient and request
// scopes, constructor arguments, modules, Get/TryGet/GetAll. Constructors are chosen the way the
// callers expect: the public one with the most parameters the kernel can supply.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Ninject.Activation;
using Ninject.Modules;
using Ninject.Syntax;

namespace Ninject.Activation
{
    public interface IContext
    {
        IKernel Kernel { get; }
    }

    internal class Context : IContext
    {
        public IKernel Kernel { get; set; }
    }
}

namespace Ninject.Syntax
{
    public interface IResolutionRoot
    {
        bool CanResolve(Type service);
        object Resolve(Type service);
        IEnumerable<object> ResolveAll(Type service);
    }

    public interface IBindingRoot
    {
        IBindingToSyntax<T> Bind<T>();
        IBindingToSyntax<T1> Bind<T1, T2>();
        IBindingToSyntax<T1> Bind<T1, T2, T3>();
    }

    public interface IBindingToSyntax<T> : IBindingInSyntax<T>
    {
        IBindingInSyntax<T> To<TImplementation>() where TImplementation : T;
        IBindingInSyntax<T> To(Type implementation);
        IBindingInSyntax<T> ToSelf();
        IBindingInSyntax<T> ToMethod(Func<IContext, T> method);
        IBindingInSyntax<T> ToConstant(T value);
    }

    public interface IBindingInSyntax<T>
    {
        IBindingInSyntax<T> InSingletonScope();
        IBindingInSyntax<T> InTransientScope();
        IBindingInSyntax<T> InScope(Func<IContext, object> scope);
        IBindingInSyntax<T> WithConstructorArgument(string name, object value);
    }
}

namespace Ninject
{
    public interface IKernel : IResolutionRoot, IBindingRoot, IServiceProvider, IDisposable
    {
        void Load(params INinjectModule[] modules);
    }

    /// <summary>One binding: how to make the instance and how long it lives.</summary>
    internal class Binding
    {
        public Type Implementation;
        public Func<IContext, object> Method;
        public bool Singleton;
        public Func<IContext, object> Scope;
        public readonly Dictionary<string, object> Arguments = new Dictionary<string, object>();
        public object SingletonValue;
        public bool HasSingletonValue;
    }

    internal class BindingBuilder<T> : IBindingToSyntax<T>
    {
        private readonly Binding _binding;

        public BindingBuilder(Binding binding) { _binding = binding; }

        public IBindingInSyntax<T> To<TImplementation>() where TImplementation : T { return To(typeof(TImplementation)); }
        public IBindingInSyntax<T> To(Type implementation) { _binding.Implementation = implementation; return this; }
        public IBindingInSyntax<T> ToSelf() { return To(typeof(T)); }
        public IBindingInSyntax<T> ToMethod(Func<IContext, T> method) { _binding.Method = c => method(c); return this; }
        public IBindingInSyntax<T> ToConstant(T value) { _binding.Method = c => value; return InSingletonScope(); }
        public IBindingInSyntax<T> InSingletonScope() { _binding.Singleton = true; _binding.Scope = null; return this; }
        public IBindingInSyntax<T> InTransientScope() { _binding.Singleton = false; _binding.Scope = null; return this; }
        public IBindingInSyntax<T> InScope(Func<IContext, object> scope) { _binding.Singleton = false; _binding.Scope = scope; return this; }
        public IBindingInSyntax<T> WithConstructorArgument(string name, object value) { _binding.Arguments[name] = value; return this; }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, List<Binding>> _bindings = new Dictionary<Type, List<Binding>>();
        private readonly object _lock = new object();
        private bool _disposed;

        public StandardKernel(params INinjectModule[] modules)
        {
            Load(modules);
        }

        public void Load(params INinjectModule[] modules)
        {
            foreach (var module in modules ?? new INinjectModule[0])
                module.OnLoad(this);
        }

        public IBindingToSyntax<T> Bind<T>() { return new BindingBuilder<T>(AddBinding(typeof(T))); }

        public IBindingToSyntax<T1> Bind<T1, T2>() { return new BindingBuilder<T1>(AddBinding(typeof(T1), typeof(T2))); }

        public IBindingToSyntax<T1> Bind<T1, T2, T3>() { return new BindingBuilder<T1>(AddBinding(typeof(T1), typeof(T2), typeof(T3))); }

        private Binding AddBinding(params Type[] services)
        {
            var binding = new Binding { Implementation = services[0] };
            lock (_lock)
            {
                foreach (var service in services)
                {
                    List<Binding> list;
                    if (!_bindings.TryGetValue(service, out list))
                        _bindings[service] = list = new List<Binding>();
                    list.Add(binding);
                }
            }
            return binding;
        }

        private Binding Find(Type service)
        {
            lock (_lock)
            {
                List<Binding> list;
                // When a service has several bindings the last one made wins here, where Ninject's
                // Get throws an ActivationException because more than one binding matches.
                return _bindings.TryGetValue(service, out list) && list.Count > 0 ? list[list.Count - 1] : null;
            }
        }

        /// <summary>A type can be made when it is bound, or is a concrete class (bound to itself).</summary>
        public bool CanResolve(Type service)
        {
            if (Find(service) != null) return true;
            return IsSelfBindable(service);
        }

        private static bool IsSelfBindable(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && type != typeof(string)
                && !type.IsArray && type.GetConstructors().Length > 0;
        }

        public object Resolve(Type service)
        {
            var binding = Find(service);
            if (binding == null)
            {
                if (!IsSelfBindable(service))
                    throw new ActivationException("No binding for " + service.FullName + ".");
                return Create(service, null);
            }
            return Activate(binding);
        }

        public IEnumerable<object> ResolveAll(Type service)
        {
            List<Binding> list;
            lock (_lock)
            {
                if (!_bindings.TryGetValue(service, out list)) return Enumerable.Empty<object>();
                list = list.ToList();
            }
            return list.Select(Activate).ToList();
        }

        public object GetService(Type serviceType) { return this.TryGet(serviceType); }

        private object Activate(Binding binding)
        {
            var context = new Context { Kernel = this };
            if (binding.Singleton)
            {
                lock (binding)
                {
                    if (!binding.HasSingletonValue)
                    {
                        binding.SingletonValue = Make(binding, context);
                        binding.HasSingletonValue = true;
                    }
                    return binding.SingletonValue;
                }
            }
            var scope = binding.Scope == null ? null : binding.Scope(context);
            if (scope == null) return Make(binding, context);
            var cache = ScopeCache.For(scope);
            object value;
            if (!cache.TryGetValue(binding, out value))
                cache[binding] = value = Make(binding, context);
            return value;
        }

        private object Make(Binding binding, IContext context)
        {
            return binding.Method != null ? binding.Method(context) : Create(binding.Implementation, binding.Arguments);
        }

        private object Create(Type type, IDictionary<string, object> arguments)
        {
            var constructors = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length);
            foreach (var ctor in constructors)
            {
                var parameters = ctor.GetParameters();
                if (!parameters.All(p => (arguments != null && arguments.ContainsKey(p.Name)) || p.HasDefaultValue || CanResolve(p.ParameterType)))
                    continue;
                var values = parameters.Select(p =>
                    arguments != null && arguments.ContainsKey(p.Name) ? arguments[p.Name]
                    : Find(p.ParameterType) == null && p.HasDefaultValue && !IsSelfBindable(p.ParameterType) ? p.DefaultValue
                    : Resolve(p.ParameterType)).ToArray();
                try
                {
                    return ctor.Invoke(values);
                }
                catch (TargetInvocationException e)
                {
                    throw new ActivationException("Error activating " + type.FullName + ": " + e.InnerException.Message, e.InnerException);
                }
            }
            throw new ActivationException("No constructor of " + type.FullName + " can be satisfied by the kernel.");
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            List<Binding> all;
            lock (_lock) all = _bindings.Values.SelectMany(l => l).Distinct().ToList();
            foreach (var binding in all)
            {
                var disposable = binding.SingletonValue as IDisposable;
                if (disposable != null && !ReferenceEquals(disposable, this)) disposable.Dispose();
            }
        }
    }

    /// <summary>Instances kept for the life of a scope object (for the web: the request).</summary>
    public static class ScopeCache
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, Dictionary<object, object>> Caches =
            new System.Runtime.CompilerServices.ConditionalWeakTable<object, Dictionary<object, object>>();

        internal static Dictionary<object, object> For(object scope)
        {
            return Caches.GetOrCreateValue(scope);
        }

        /// <summary>Disposes what was made for the scope and forgets it.</summary>
        public static void Release(object scope)
        {
            Dictionary<object, object> cache;
            if (scope == null || !Caches.TryGetValue(scope, out cache)) return;
            Caches.Remove(scope);
            foreach (var disposable in cache.Values.OfType<IDisposable>())
                disposable.Dispose();
        }
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
        public ActivationException(string message, Exception inner) : base(message, inner) { }
    }

    public static class ResolutionExtensions
    {
        public static T Get<T>(this IResolutionRoot root) { return (T)root.Resolve(typeof(T)); }

        public static object Get(this IResolutionRoot root, Type service) { return root.Resolve(service); }

        public static T TryGet<T>(this IResolutionRoot root) { return (T)root.TryGet(typeof(T)); }

        public static object TryGet(this IResolutionRoot root, Type service)
        {
            if (!root.CanResolve(service)) return null;
            try { return root.Resolve(service); }
            catch (ActivationException) { return null; }
        }

        public static IEnumerable<T> GetAll<T>(this IResolutionRoot root) { return root.ResolveAll(typeof(T)).Cast<T>(); }

        public static IEnumerable<object> GetAll(this IResolutionRoot root, Type service) { return root.ResolveAll(service); }
    }
}

namespace Ninject.Modules
{
    public interface INinjectModule
    {
        void OnLoad(IKernel kernel);
    }

    public abstract class NinjectModule : INinjectModule, IBindingRoot
    {
        public IKernel Kernel { get; private set; }

        public void OnLoad(IKernel kernel)
        {
            Kernel = kernel;
            Load();
        }

        public abstract void Load();

        public IBindingToSyntax<T> Bind<T>() { return Kernel.Bind<T>(); }
        public IBindingToSyntax<T1> Bind<T1, T2>() { return Kernel.Bind<T1, T2>(); }
        public IBindingToSyntax<T1> Bind<T1, T2, T3>() { return Kernel.Bind<T1, T2, T3>(); }
    }
}
