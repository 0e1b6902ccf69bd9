// Stands in for FreshTinyIoC (FreshMvvm's IoC container): registrations, named registrations, constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FreshTinyIoC
{
    public sealed class FreshTinyIoCContainer
    {
        public static FreshTinyIoCContainer Current { get; } = new FreshTinyIoCContainer();

        readonly Dictionary<(Type, string), RegisterOptions> registrations = new Dictionary<(Type, string), RegisterOptions>();

        public RegisterOptions Register<RegisterType, RegisterImplementation>() where RegisterType : class where RegisterImplementation : class, RegisterType
            => Add(typeof(RegisterType), string.Empty, new RegisterOptions(typeof(RegisterImplementation), null));

        public RegisterOptions Register<RegisterType, RegisterImplementation>(string name) where RegisterType : class where RegisterImplementation : class, RegisterType
            => Add(typeof(RegisterType), name, new RegisterOptions(typeof(RegisterImplementation), null));

        public RegisterOptions Register<RegisterType>() where RegisterType : class
            => Add(typeof(RegisterType), string.Empty, new RegisterOptions(typeof(RegisterType), null));

        public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class
            => Add(typeof(RegisterType), string.Empty, new RegisterOptions(instance.GetType(), instance));

        public RegisterOptions Register<RegisterType>(RegisterType instance, string name) where RegisterType : class
            => Add(typeof(RegisterType), name, new RegisterOptions(instance.GetType(), instance));

        RegisterOptions Add(Type type, string name, RegisterOptions options)
        {
            lock (registrations)
                registrations[(type, name ?? string.Empty)] = options;
            return options;
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType));

        public ResolveType Resolve<ResolveType>(string name) where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType), name);

        public object Resolve(Type type) => Resolve(type, string.Empty);

        /// <summary>
        /// A name with no registration of its own falls back to the unnamed one; an unregistered class is built anew each time.
        /// </summary>
        public object Resolve(Type type, string name)
        {
            var options = Find(type, name) ?? Find(type, string.Empty);
            if (options != null)
                return options.GetInstance(this);
            if (!IsConstructable(type))
                throw new InvalidOperationException($"FreshTinyIoC: cannot resolve {type.FullName}");
            return Construct(type);
        }

        public bool CanResolve<ResolveType>() where ResolveType : class => CanResolve(typeof(ResolveType));

        public bool CanResolve(Type type) => Find(type, string.Empty) != null || (IsConstructable(type) && Constructor(type) != null);

        RegisterOptions Find(Type type, string name)
        {
            lock (registrations)
                return registrations.TryGetValue((type, name ?? string.Empty), out var options) ? options : null;
        }

        static bool IsConstructable(Type type) =>
            type.IsClass && !type.IsAbstract && type != typeof(string) && !type.ContainsGenericParameters && !typeof(Delegate).IsAssignableFrom(type);

        /// <summary>
        /// The public constructor with the most parameters that can all be resolved (or have defaults).
        /// </summary>
        ConstructorInfo Constructor(Type type) =>
            type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue || (p.ParameterType != type && CanResolve(p.ParameterType))));

        internal object Construct(Type type)
        {
            var constructor = Constructor(type) ?? throw new InvalidOperationException($"FreshTinyIoC: no constructor of {type.FullName} can be satisfied");
            var arguments = constructor.GetParameters()
                .Select(p => p.HasDefaultValue && !CanResolve(p.ParameterType) ? p.DefaultValue : Resolve(p.ParameterType))
                .ToArray();
            return constructor.Invoke(arguments);
        }
    }

    /// <summary>
    /// One registration: a given instance, or an implementation built once (the default) or on every resolve.
    /// </summary>
    public sealed class RegisterOptions
    {
        readonly Type implementation;
        object instance;
        /// <summary>
        /// Every registration without an instance starts as a singleton here. TinyIoC instead
        /// builds a new object on each resolve for Register&lt;T&gt;() of a concrete class, and for
        /// Register&lt;T, TImpl&gt;() whose T is concrete, unless AsSingleton is called.
        /// </summary>
        bool singleton = true;

        internal RegisterOptions(Type implementation, object instance)
        {
            this.implementation = implementation;
            this.instance = instance;
        }

        public RegisterOptions AsSingleton()
        {
            singleton = true;
            return this;
        }

        public RegisterOptions AsMultiInstance()
        {
            singleton = false;
            // On an instance registration, this drops the given instance and builds a new object
            // on each resolve, whereas TinyIoC throws when an instance registration is made
            // multi-instance.
            instance = null;
            return this;
        }

        internal object GetInstance(FreshTinyIoCContainer container)
        {
            if (!singleton)
                return container.Construct(implementation);
            lock (this)
                return instance ??= container.Construct(implementation);
        }
    }
}
