/*
 * Logging contract covering debug, verbose, warning, error and fatal messages, method entry and
 * exit tracing, named typed values and exceptions; several methods take a format string followed
 * by params arguments.
 */
using System;
using System.Reflection;

namespace TachoDataAccess.Logging
{
    public interface ILogger
    {
        void LogFatal(string message);
        void LogDebug(string message, params object[] args);
        void LogVerbose(string message, params object[] args);
        void LogMessage(string message, params object[] args);
        void LogError(string message);
        void EnterMethod(string message);
        /// <summary>
        /// The MethodBase overloads accept a reflected method, such as the one
        /// MethodBase.GetCurrentMethod returns, instead of a hand-written name.
        /// </summary>
        void EnterMethod(MethodBase methodBase);
        void LeaveMethod(string message);
        void LeaveMethod(MethodBase methodBase);
        void LogObject(string name, object instance);
        void LogString(string name, string value);
        void LogDouble(string name, double value);
        void LogInt(string name, int value);
        void LogBool(string name, bool value);
        void LogWarning(string name, params Object[] args);
        void LogException(Exception exception);
        void LogException(string title, Exception exception);
        void LogExceptionDetails(Exception exception);

        /// <summary>
        /// Callers can check IsEnabled before building the arguments for any log call.
        /// </summary>
        bool IsEnabled { get; }
    }
}
