// Stand-in for Gurock SmartInspect, which no package registry serves here. Only the members that the program
// calls. While enabled, it appends each entry as a line (time, level, text) to the log file that its
// configuration file names in a line "logfile = PATH" (a relative path is taken from the configuration file's folder).
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Gurock.SmartInspect
{
    public enum Level
    {
        Debug,
        Verbose,
        Message,
        Warning,
        Error,
        Fatal
    }

    public enum ClockResolution
    {
        Standard,
        High
    }

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public static class SiAuto
    {
        public static readonly SmartInspect Si = new SmartInspect();
        public static readonly Session Main = new Session(Si);
    }

    public class SmartInspect
    {
        private readonly object _lock = new object();
        private string _logFile;

        public bool Enabled { get; set; }

        /// <summary>
        /// Stored but never read in this stub, so timestamps always come from DateTime.Now, unlike
        /// SmartInspect's high-resolution clock.
        /// </summary>
        public ClockResolution Resolution { get; set; }

        public event EventHandler<ErrorEventArgs> Error;

        public void LoadConfiguration(string fileName)
        {
            try
            {
                // Only the first logfile line counts. Every other key, enabled included, is
                // ignored, so Enabled stays as code sets it. If the file cannot be read or has no
                // such line, any earlier log file stays in use and the failure reaches only Error
                // handlers.
                var line = File.ReadAllLines(fileName).Select(l => l.Split(new[] { '=' }, 2))
                    .First(l => l.Length == 2 && l[0].Trim() == "logfile");
                _logFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), line[1].Trim());
            }
            catch (Exception ex)
            {
                var handler = Error;
                if (handler != null)
                {
                    handler(this, new ErrorEventArgs(ex));
                }
            }
        }

        internal void Write(Level level, string text)
        {
            if (!Enabled || _logFile == null)
            {
                return;
            }
            lock (_lock)
            {
                File.AppendAllText(_logFile, string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}{3}", DateTime.Now, level, text, Environment.NewLine));
            }
        }
    }

    public class Session
    {
        private readonly SmartInspect _parent;

        public Session(SmartInspect parent)
        {
            _parent = parent;
        }

        public void LogDebug(string title, params object[] args) { Log(Level.Debug, title, args); }
        public void LogVerbose(string title, params object[] args) { Log(Level.Verbose, title, args); }
        public void LogMessage(string title, params object[] args) { Log(Level.Message, title, args); }
        public void LogWarning(string title, params object[] args) { Log(Level.Warning, title, args); }
        public void LogError(string title, params object[] args) { Log(Level.Error, title, args); }
        public void LogFatal(string title, params object[] args) { Log(Level.Fatal, title, args); }

        public void EnterMethod(Level level, string methodName) { _parent.Write(level, "Enter: " + methodName); }
        public void LeaveMethod(Level level, string methodName) { _parent.Write(level, "Leave: " + methodName); }

        public void LogObject(Level level, string title, object instance) { LogValue(level, title, instance); }
        public void LogString(Level level, string name, string value) { LogValue(level, name, value); }
        public void LogDouble(Level level, string name, double value) { LogValue(level, name, value); }
        public void LogInt(Level level, string name, int value) { LogValue(level, name, value); }
        public void LogBool(Level level, string name, bool value) { LogValue(level, name, value); }

        private void LogValue(Level level, string name, object value)
        {
            _parent.Write(level, string.Format(CultureInfo.InvariantCulture, "{0} = {1}", name, value));
        }

        private void Log(Level level, string title, object[] args)
        {
            _parent.Write(level, args == null || args.Length == 0 ? title : string.Format(CultureInfo.InvariantCulture, title, args));
        }
    }
}
