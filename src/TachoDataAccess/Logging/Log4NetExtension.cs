/*
 * Adds a custom log4net level and a Download extension on ILog that writes one DOWNLOAD-level
 * entry per downloaded file. The entry text is built from a format string kept in settings.
 */
using log4net;
using log4net.Core;
using System;
using TachoDataAccess.Properties;

namespace TachoDataAccess.Logging
{
    public static class Log4NetExtension
    {
        /// <summary>
        /// The value 50000 places this level among log4net's built-in levels, and that position
        /// decides which thresholds let these entries through.
        /// </summary>
        public static readonly Level DownloadLevel = new Level(50000, "DOWNLOAD");

        /// <summary>
        /// An empty or null fileName logs nothing. A null date falls back to the current UTC time.
        /// Format placeholder {0} receives the file name, {1} the date as text and {2} the local
        /// time zone's display name. caller is passed to log4net as the stack boundary for caller
        /// location information.
        /// </summary>
        public static void Download(this ILog log, Type caller, string fileName, DateTime? date = null)
        {
            string messageLog = "";
            if (!string.IsNullOrEmpty(fileName))
            {
                DateTime _date = DateTime.UtcNow;
                if (date != null)
                {
                    _date = date.Value;
                }
                messageLog = string.Format(Settings.Default.MessageFormat, fileName, _date.ToString("yyyy-MM-ddTHH:mm:ssZ"), TimeZoneInfo.Local.DisplayName);
            }
            // This second check also covers a format setting that produces an empty string.
            if (!string.IsNullOrEmpty(messageLog))
            {
                log.Logger.Log(caller, DownloadLevel, messageLog, null);
            }
        }
    }
}
