// Stand-in for Unity 4's interception extension (Microsoft.Practices.Unity.InterceptionExtension), which no
// package registry serves here. Interface interception builds its proxies with Castle.Core's DynamicProxy and
// runs the registered behaviours around every call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Castle.DynamicProxy;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public delegate IMethodReturn InvokeInterceptionBehaviorDelegate(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);

    public delegate InvokeInterceptionBehaviorDelegate GetNextInterceptionBehaviorDelegate();

    public interface IInterceptionBehavior
    {
        IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);
        IEnumerable<Type> GetRequiredInterfaces();
        bool WillExecute { get; }
    }

    public interface IMethodInvocation
    {
        MethodBase MethodBase { get; }
        IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs);
    }

    public interface IMethodReturn
    {
        object ReturnValue { get; }
        object[] Outputs { get; }
        Exception Exception { get; }
    }

    public class Interception : UnityContainerExtension
    {
    }

    public class Interceptor<T> : InjectionMember
    {
    }

    public abstract class InterceptionBehavior : InjectionMember
    {
        public abstract Type BehaviorType { get; }
    }

    public class InterceptionBehavior<T> : InterceptionBehavior where T : IInterceptionBehavior
    {
        public override Type BehaviorType
        {
            get { return typeof(T); }
        }
    }

    public class VirtualMethodInterceptor
    {
    }

    public class InterfaceInterceptor
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        internal static object CreateProxy(Type interfaceType, object target, IEnumerable<IInterceptionBehavior> behaviors)
        {
            // The proxy implements only the given interface and runs every behaviour in order.
            // This stub never reads WillExecute or GetRequiredInterfaces, which Unity uses to skip
            // behaviours and to add interfaces to the proxy.
            return Generator.CreateInterfaceProxyWithTarget(interfaceType, target, new BehaviorPipeline(behaviors.ToArray()));
        }

        private class BehaviorPipeline : Castle.DynamicProxy.IInterceptor
        {
            private readonly IInterceptionBehavior[] _behaviors;

            public BehaviorPipeline(IInterceptionBehavior[] behaviors)
            {
                _behaviors = behaviors;
            }

            public void Intercept(IInvocation invocation)
            {
                var index = 0;
                GetNextInterceptionBehaviorDelegate getNext = null;
                getNext = () => index < _behaviors.Length
                    ? _behaviors[index++].Invoke
                    : (InvokeInterceptionBehaviorDelegate)((input, next) => Proceed(invocation));

                var result = getNext()(new MethodInvocation(invocation), getNext);
                if (result.Exception != null)
                {
                    ExceptionDispatchInfo.Capture(result.Exception).Throw();
                }
                // Only ReturnValue reaches the caller: outputs that a behaviour places in its own
                // IMethodReturn are not written to out or ref arguments, as Unity would write
                // them.
                invocation.ReturnValue = result.ReturnValue;
            }

            private static IMethodReturn Proceed(IInvocation invocation)
            {
                try
                {
                    invocation.Proceed();
                    return new MethodReturn(invocation.ReturnValue, invocation.Arguments, null);
                }
                catch (Exception ex)
                {
                    return new MethodReturn(null, invocation.Arguments, ex);
                }
            }
        }

        private class MethodInvocation : IMethodInvocation
        {
            private readonly IInvocation _invocation;

            public MethodInvocation(IInvocation invocation)
            {
                _invocation = invocation;
            }

            public MethodBase MethodBase
            {
                get { return _invocation.Method; }
            }

            public IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs)
            {
                return new MethodReturn(returnValue, outputs, null);
            }
        }

        private class MethodReturn : IMethodReturn
        {
            public MethodReturn(object returnValue, object[] outputs, Exception exception)
            {
                ReturnValue = returnValue;
                Outputs = outputs;
                Exception = exception;
            }

            public object ReturnValue { get; private set; }
            public object[] Outputs { get; private set; }
            public Exception Exception { get; private set; }
        }
    }
}
