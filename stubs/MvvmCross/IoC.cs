// Stand-in for MvvmCross's IoC container (MvvmCross is not served here): the container, constructor
// injection and lazy singletons, with only the members that ZalbeVel and the phone stand-in call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        /// <summary>
        /// Null until something assigns it, so any Resolve before then throws
        /// NullReferenceException; in MvvmCross this getter gives the provider built at setup and
        /// has no setter.
        /// </summary>
        public static IMvxIoCProvider IoCProvider { get; set; }
    }
}

namespace MvvmCross.IoC
{
    public class MvxIoCResolveException : Exception
    {
        public MvxIoCResolveException(string message) : base(message) { }
    }

    public interface IMvxIoCProvider
    {
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool CanResolve(Type type);
        void RegisterSingleton<T>(T instance) where T : class;
        void RegisterSingleton(Type type, object instance);
        void LazyConstructAndRegisterSingleton(Type type, Func<object> constructor);
        object IoCConstruct(Type type);
    }

    public class MvxIoCProvider : IMvxIoCProvider
    {
        private readonly Dictionary<Type, Lazy<object>> _registrations = new Dictionary<Type, Lazy<object>>();

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Lazy<object> lazy;
            lock (_registrations)
                _registrations.TryGetValue(type, out lazy);
            if (lazy == null)
                throw new MvxIoCResolveException($"Failed to resolve type {type.FullName}");
            return lazy.Value;
        }

        public bool CanResolve(Type type)
        {
            lock (_registrations)
                return _registrations.ContainsKey(type);
        }

        public void RegisterSingleton<T>(T instance) where T : class => RegisterSingleton(typeof(T), instance);

        public void RegisterSingleton(Type type, object instance)
        {
            lock (_registrations)
                _registrations[type] = new Lazy<object>(() => instance);
        }

        public void LazyConstructAndRegisterSingleton(Type type, Func<object> constructor)
        {
            lock (_registrations)
                _registrations[type] = new Lazy<object>(constructor);
        }

        /// <summary>
        /// Builds the type through its public constructor with the most parameters, each resolved
        /// from the container.
        /// </summary>
        public object IoCConstruct(Type type)
        {
            // A type without a public constructor makes First throw InvalidOperationException
            // here, whereas MvvmCross throws MvxIoCResolveException for it.
            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .First();
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }
    }

    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensions
    {
        /// <summary>The non-abstract classes of the assembly that have a public constructor.</summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
            => assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                                              && t.GetConstructors().Any());

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string suffix)
            => types.Where(t => t.Name.EndsWith(suffix, StringComparison.Ordinal));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsTypes(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(new List<Type> { t }, t));

        /// <summary>
        /// One instance per implementation, built on the first resolve of any of its service types.
        /// </summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            var provider = Mvx.IoCProvider;
            foreach (var pair in pairs)
            {
                var lazy = new Lazy<object>(() => provider.IoCConstruct(pair.ImplementationType));
                foreach (var serviceType in pair.ServiceTypes)
                    provider.LazyConstructAndRegisterSingleton(serviceType, () => lazy.Value);
            }
        }
    }
}
