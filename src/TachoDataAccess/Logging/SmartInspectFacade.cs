/*
 * ILogger implementation that forwards every call to SmartInspect's shared SiAuto.Si instance and
 * SiAuto.Main session. The constructor resolves the configuration file path, loads it and then
 * applies the enabled flag from settings. Because every logging method writes to that shared
 * static state, all instances log to the same place. Two static helpers supply the Unity injection
 * members that attach LoggingInterceptionBehavior, which in turn calls EnterMethod, LeaveMethod
 * and LogException here.
 */
using System;
using System.IO;
using System.Reflection;
using Gurock.SmartInspect;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using TachoDataAccess.Properties;

namespace TachoDataAccess.Logging
{
    public class SmartInspectFacade : ILogger
    {

        public string ConfigFilePathName { get; set; }

        public bool LoggingEnabled { get; set; }

        #region Constructor.

        public SmartInspectFacade() : this(null)
        {
        }

        /// <summary>
        /// A rooted settings path is used directly. A relative one is combined with the folder of
        /// executingLocation, or of this assembly when executingLocation is null or empty. Any
        /// failure while resolving the path is rethrown as a plain Exception that carries only the
        /// original message.
        /// </summary>
        public SmartInspectFacade(string executingLocation)
        {
            try
            {
                if (Path.IsPathRooted(Settings.Default.LogConfigurationFile))
                {
                    ConfigFilePathName = Settings.Default.LogConfigurationFile;
                }
                else
                {
                    SiAuto.Main.LogError("Error: {0}", Assembly.GetExecutingAssembly().Location);
                    ConfigFilePathName = Path.Combine(Path.GetDirectoryName(string.IsNullOrEmpty(executingLocation) ? Assembly.GetExecutingAssembly().Location : executingLocation), Settings.Default.LogConfigurationFile);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            LoggingEnabled = Settings.Default.LoggingEnabled;

            // The handler is attached before LoadConfiguration, so errors raised while the
            // configuration is applied already reach it.
            SiAuto.Si.Error += EventHandler;
            SiAuto.Si.LoadConfiguration(ConfigFilePathName);
            // Set after loading, so the LoggingEnabled setting overrides whatever the
            // configuration file says about enabling. Changing LoggingEnabled afterwards does not
            // touch SiAuto.Si.
            SiAuto.Si.Enabled = LoggingEnabled;
            SiAuto.Si.Resolution = ClockResolution.Standard;
            SiAuto.Main.LogDebug("SmartInspect configuration loaded from: {0}", ConfigFilePathName);
        }

        #endregion Constructor.

        #region Methods.

        /// <summary>
        /// Interface interception proxies only members called through the interface the type was
        /// registered under. The virtual-method variant below subclasses the concrete type and
        /// intercepts only its virtual members.
        /// </summary>
        public static InjectionMember[] GetInterfaceInterceptors()
        {
            return new InjectionMember[]
                       {
                           new Interceptor<InterfaceInterceptor>(),
                           new InterceptionBehavior<LoggingInterceptionBehavior>()
                       };
        }

        public static InjectionMember[] GetVirtualMethodInterceptors()
        {
            return new InjectionMember[]
                       {
                           new Interceptor<VirtualMethodInterceptor>(),
                           new InterceptionBehavior<LoggingInterceptionBehavior>()
                       };
        }
        
        /// <summary>
        /// Reads the live SmartInspect state, which can differ from LoggingEnabled if either is
        /// changed after construction.
        /// </summary>
        public bool IsEnabled
        {
            get { return SiAuto.Si.Enabled; }
        }
        public void LogException(string title, Exception exception)
        {
            SiAuto.Main.LogError(title);
            LogException(exception);
        }
        /// <summary>
        /// Logs the message of the exception and then of each inner exception, outermost first. For
        /// example, A wrapping B wrapping C produces three error entries: A, B, C.
        /// </summary>
        public void LogException(Exception exception)
        {
            SiAuto.Main.LogError(exception.Message);
            var innerException = exception.InnerException;
            while (innerException != null)
            {
                SiAuto.Main.LogError(innerException.Message);
                innerException = innerException.InnerException;
            }
        }
        /// <summary>
        /// Only the outermost exception's stack trace is logged. Inner exceptions contribute their
        /// messages only.
        /// </summary>
        public void LogExceptionDetails(Exception exception)
        {
            LogException(exception);
            SiAuto.Main.LogError("Stack trace: {0}", exception.StackTrace);
        }
        public void LogFatal(string message)
        {
            SiAuto.Main.LogFatal(message);
        }
        public void LogDebug(string message, params object[] args)
        {
            SiAuto.Main.LogDebug(message, args);
        }
        public void LogVerbose(string message, params object[] args)
        {
            SiAuto.Main.LogVerbose(message, args);
        }
        public void LogMessage(string message, params object[] args)
        {
            SiAuto.Main.LogMessage(message, args);
        }
        public void LogError(string message)
        {
            SiAuto.Main.LogError(message);
        }
        public void LogWarning(string message, params object[] args)
        {
            SiAuto.Main.LogWarning(message, args);
        }
        public void EnterMethod(string message)
        {
            SiAuto.Main.EnterMethod(Level.Debug, message);
        }
        /// <summary>
        /// Uses the short name of the declaring type, while LoggingInterceptionBehavior builds
        /// exception titles from the reflected type's full name.
        /// </summary>
        public void EnterMethod(MethodBase methodBase)
        {
            var message = methodBase.DeclaringType.Name + "." + methodBase.Name;
            SiAuto.Main.EnterMethod(Level.Debug, string.Format("Enter {0}", message));
        }

        public void LeaveMethod(string message)
        {
            SiAuto.Main.LeaveMethod(Level.Debug, message);
        }

        public void LeaveMethod(MethodBase methodBase)
        {
            var message = methodBase.DeclaringType.Name + "." + methodBase.Name;
            SiAuto.Main.LeaveMethod(Level.Debug, string.Format("Leave {0}", message));
        }

        public void LogObject(string name, object instance)
        {
            SiAuto.Main.LogObject(Level.Debug, name, instance);
        }

        public void LogString(string name, string value)
        {
            SiAuto.Main.LogString(Level.Debug, name, value);
        }

        public void LogDouble(string name, double value)
        {
            SiAuto.Main.LogDouble(Level.Debug, name, value);
        }

        public void LogInt(string name, int value)
        {
            SiAuto.Main.LogInt(Level.Debug, name, value);
        }

        public void LogBool(string name, bool value)
        {
            SiAuto.Main.LogBool(Level.Debug, name, value);
        }

        /// <summary>
        /// Receives errors that SmartInspect reports about itself and logs their messages at
        /// verbose level.
        /// </summary>
        public void EventHandler(object sender, Gurock.SmartInspect.ErrorEventArgs args)
        {
            SiAuto.Main.LogVerbose(args.Exception.Message);
        }

        #endregion Methods.
    }
}
