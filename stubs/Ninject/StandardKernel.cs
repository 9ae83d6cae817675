// Stand-in for Ninject (dependency injection kernel): StandardKernel with Bind<T>().To<U>() and Get<T>(),
// the members DIFactory calls. Get<T>() makes the bound type with its parameterless constructor.
using System;
using System.Collections.Generic;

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

        /// <summary>Throws KeyNotFoundException when T has no binding.</summary>
        public T Get<T>() { return (T)Activator.CreateInstance(bindings[typeof(T)]); }
    }
}
