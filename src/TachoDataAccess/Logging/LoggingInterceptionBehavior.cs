/*
 * Unity interception behaviour that writes an enter entry and a leave entry through ILogger around
 * every intercepted call. Synchronous calls are logged as leaving once the next behaviour returns.
 * For methods returning Task or Task<T>, the returned task is replaced by a wrapper that logs the
 * leave entry, or the exception, only when the task completes. Wrapper factories are cached per
 * return type in a concurrent dictionary, so reflection runs once per type.
 */
using Microsoft.Practices.Unity.InterceptionExtension;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace TachoDataAccess.Logging
{
    public class LoggingInterceptionBehavior : IInterceptionBehavior
    {
        private ILogger _logger;

        public LoggingInterceptionBehavior(ILogger logger)
        {
            _logger = logger;
        }

        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            _logger.EnterMethod(input.MethodBase);
            // The rest of the pipeline runs here, including the target method itself. For a
            // synchronous method that fails, result carries the exception and the leave entry
            // below is still written.
            var result = getNext().Invoke(input, getNext);

            var method = input.MethodBase as MethodInfo;
            // A null task, or a non-method MethodBase such as a constructor, falls through to the
            // synchronous path.
            if (result.ReturnValue != null && method != null && typeof(Task).IsAssignableFrom(method.ReturnType))
            {
                var task = (Task)result.ReturnValue;
                var wrapperTask = GetWrapperCreator(method.ReturnType).Invoke(task, input);
                // The wrapper task replaces the original return value, and the out/ref outputs are
                // kept. The caller therefore awaits the wrapper, and its own completion is what
                // triggers the leave entry.
                return input.CreateMethodReturn(wrapperTask, result.Outputs);
            }

            _logger.LeaveMethod(input.MethodBase);
            return result;
        }

        /// <summary>
        /// Keyed by the method's declared return type, for example Task&lt;int&gt;. GetOrAdd may
        /// run the factory more than once under contention, but it keeps only one result.
        /// </summary>
        private readonly ConcurrentDictionary<Type, Func<Task, IMethodInvocation, Task>> wrapperCreators =
            new ConcurrentDictionary<Type, Func<Task, IMethodInvocation, Task>>();

        /// <summary>
        /// ConfigureAwait(false) keeps the logging continuation off the caller's synchronization
        /// context. The exception is logged and then rethrown, so the faulted state still reaches
        /// the caller.
        /// </summary>
        async Task CreateWrapperTask(Task task, IMethodInvocation input)
        {
            try
            {
                await task.ConfigureAwait(false);
                _logger.LeaveMethod(input.MethodBase);
            }
            catch (Exception ex)
            {
                _logger.LogException(
                    string.Format("{0}.{1}",
                        input.MethodBase.ReflectedType.FullName,
                        input.MethodBase.Name),
                    ex
                    );
                throw;
            }
        }

        /// <summary>
        /// Non-generic entry point with the shared delegate signature, so it can be bound by
        /// reflection. The cast back to Task&lt;T&gt; is what lets the wrapper return the real
        /// result.
        /// </summary>
        Task CreateGenericWrapperTask<T>(Task task, IMethodInvocation input)
        {
            return DoCreateGenericWrapperTask((Task<T>)task, input);
        }

        /// <summary>
        /// The wrapper must itself be a Task&lt;T&gt;. A proxy for a method returning
        /// Task&lt;int&gt; casts its return value to Task&lt;int&gt;, so a plain Task wrapper would
        /// fail that cast.
        /// </summary>
        async Task<T> DoCreateGenericWrapperTask<T>(Task<T> task, IMethodInvocation input)
        {
            try
            {
                var returnValue = await task.ConfigureAwait(false);
                _logger.LeaveMethod(input.MethodBase);
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.LogException(
                        string.Format("{0}.{1}",
                            input.MethodBase.ReflectedType.FullName,
                            input.MethodBase.Name),
                        ex
                        );
                throw;
            }
        }

        private Func<Task, IMethodInvocation, Task> GetWrapperCreator(Type taskType)
        {
            return wrapperCreators.GetOrAdd(
                taskType,
                t =>
                {
                    // Example: Task<string> fails the first test, passes the second, and gets
                    // CreateGenericWrapperTask<string> bound to this instance.
                    if (t == typeof(Task))
                    {
                        return CreateWrapperTask;
                    }
                    if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Task<>))
                    {
                        return (Func<Task, IMethodInvocation, Task>)
                            Delegate.CreateDelegate(
                                typeof(Func<Task, IMethodInvocation, Task>),
                                this,
                                GetType().GetMethod("CreateGenericWrapperTask",
                                    BindingFlags.Instance | BindingFlags.NonPublic)
                                    .MakeGenericMethod(
                                        t.GetGenericArguments()
                                            .Where(tp => !tp.IsGenericParameter)
                                            .ToArray()[0]
                                    ));
                    }

                    // Any other Task-derived type is passed through unchanged, so no leave entry
                    // is written for it.
                    return (task, _) => task;
                });
        }

        /// <summary>
        /// No extra interfaces are added to the proxy. WillExecute is always true, so the behaviour
        /// runs for every intercepted member.
        /// </summary>
        public IEnumerable<System.Type> GetRequiredInterfaces()
        {
            return Type.EmptyTypes;
        }

        public bool WillExecute
        {
            get { return true; }
        }
    }
}
