// Stand-in for Ninject (dependency injection kernel): StandardKernel with Bind<T>().To<U>() and Get<T>(),
// the members DIFactory calls. Get<T>() builds the bound type through its public constructor,
// resolving each constructor parameter the same way.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public interface IBindingToSyntax<T>
    {
        void To<TImplementation>() where TImplementation : T;
    }

    public interface IKernel
    {
        IBindingToSyntax<T> Bind<T>();
        T Get<T>();
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
    }

    public class StandardKernel : IKernel
    {
        readonly Dictionary<Type, Type> bindings = new Dictionary<Type, Type>();

        class BindingToSyntax<T> : IBindingToSyntax<T>
        {
            readonly StandardKernel kernel;
            public BindingToSyntax(StandardKernel kernel) { this.kernel = kernel; }
            public void To<TImplementation>() where TImplementation : T { kernel.bindings[typeof(T)] = typeof(TImplementation); }
        }

        public IBindingToSyntax<T> Bind<T>() { return new BindingToSyntax<T>(this); }

        public T Get<T>() { return (T)Get(typeof(T)); }

        object Get(Type service)
        {
            Type target;
            if (!bindings.TryGetValue(service, out target)) {
                if (service.IsInterface || service.IsAbstract)
                    throw new ActivationException("No binding for " + service.FullName + ".");
                target = service;
            }
            var constructor = target.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
                throw new ActivationException(target.FullName + " has no public constructor.");
            return constructor.Invoke(constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray());
        }
    }
}
