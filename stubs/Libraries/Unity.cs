// Stand-in for Unity 4 (Microsoft.Practices.Unity) and its ObjectBuilder2 helpers, which no package registry
// serves here. Only the members that the program calls; the container work is handed on to Unity 5.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : IDisposable
    {
        IUnityContainer RegisterInstance<T>(T instance);
        IUnityContainer RegisterType<T>(LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers);
        IUnityContainer RegisterType<TFrom, TTo>(LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom;
        IUnityContainer AddNewExtension<TExtension>() where TExtension : UnityContainerExtension, new();
        IUnityContainer CreateChildContainer();
        T Resolve<T>();
        object Resolve(Type type, string name);
        IEnumerable<object> ResolveAll(Type type);
    }

    public class UnityContainer : IUnityContainer
    {
        private readonly global::Unity.IUnityContainer _container;
        private bool _interception;

        public UnityContainer() : this(new global::Unity.UnityContainer(), false)
        {
        }

        private UnityContainer(global::Unity.IUnityContainer container, bool interception)
        {
            _container = container;
            _interception = interception;
            _container.RegisterInstance(typeof(IUnityContainer), null, this, new global::Unity.Lifetime.ExternallyControlledLifetimeManager());
        }

        public IUnityContainer RegisterInstance<T>(T instance)
        {
            _container.RegisterInstance(typeof(T), null, instance, new global::Unity.Lifetime.ContainerControlledLifetimeManager());
            return this;
        }

        public IUnityContainer RegisterType<T>(LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            return RegisterType<T, T>(lifetimeManager, injectionMembers);
        }

        public IUnityContainer RegisterType<TFrom, TTo>(LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            var behaviors = injectionMembers.OfType<InterceptionBehavior>().Select(b => b.BehaviorType).ToArray();
            // Only Interceptor<InterfaceInterceptor> on an interface type gives a proxy.
            // Interceptor<VirtualMethodInterceptor> is ignored here, and the type is registered
            // plainly, whereas Unity would intercept its virtual methods.
            if (_interception && typeof(TFrom).IsInterface && injectionMembers.OfType<Interceptor<InterfaceInterceptor>>().Any())
            {
                _container.RegisterFactory(typeof(TFrom), null,
                    (c, t, n) => InterfaceInterceptor.CreateProxy(typeof(TFrom), c.Resolve(typeof(TTo), null),
                        behaviors.Select(b => (IInterceptionBehavior)c.Resolve(b, null))),
                    (global::Unity.Lifetime.IFactoryLifetimeManager)lifetimeManager.Create());
            }
            else
            {
                // A null lifetime manager throws here, where Unity treats it as transient.
                _container.RegisterType(typeof(TFrom), typeof(TTo), null, (global::Unity.Lifetime.ITypeLifetimeManager)lifetimeManager.Create());
            }
            return this;
        }

        public IUnityContainer AddNewExtension<TExtension>() where TExtension : UnityContainerExtension, new()
        {
            // Unity would initialize the extension. Here an instance is made only to test its
            // type, and Interception affects only RegisterType calls made after it, whereas Unity
            // applies interception to earlier registrations as well.
            _interception |= new TExtension() is Interception;
            return this;
        }

        public IUnityContainer CreateChildContainer()
        {
            return new UnityContainer(_container.CreateChildContainer(), _interception);
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T), null);
        }

        public object Resolve(Type type, string name)
        {
            return _container.Resolve(type, name);
        }

        public IEnumerable<object> ResolveAll(Type type)
        {
            return global::Unity.UnityContainerExtensions.ResolveAll(_container, type);
        }

        public void Dispose()
        {
            _container.Dispose();
        }
    }

    public abstract class UnityContainerExtension
    {
    }

    public abstract class LifetimeManager
    {
        internal abstract global::Unity.Lifetime.LifetimeManager Create();
    }

    public class HierarchicalLifetimeManager : LifetimeManager
    {
        internal override global::Unity.Lifetime.LifetimeManager Create()
        {
            return new global::Unity.Lifetime.HierarchicalLifetimeManager();
        }
    }

    public class ContainerControlledLifetimeManager : LifetimeManager
    {
        internal override global::Unity.Lifetime.LifetimeManager Create()
        {
            return new global::Unity.Lifetime.ContainerControlledLifetimeManager();
        }
    }

    public abstract class InjectionMember
    {
    }

    public class UnityServiceLocator : ServiceLocatorImplBase
    {
        private readonly IUnityContainer _container;

        public UnityServiceLocator(IUnityContainer container)
        {
            _container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return _container.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _container.ResolveAll(serviceType);
        }
    }
}

namespace Microsoft.Practices.ObjectBuilder2
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> sequence, Action<T> action)
        {
            foreach (var item in sequence)
            {
                action(item);
            }
        }
    }
}
