/*
 * Sets up log4net from a configuration file whose path comes from settings: a rooted path is used
 * as is, and a relative one is resolved against the folder of the given location or of this
 * assembly. Init registers the DOWNLOAD level and the "appversion" property before reading the
 * file, so the file can refer to both.
 */
using log4net;
using log4net.Config;
using System;
using System.IO;
using System.Reflection;
using TachoDataAccess.Properties;
using Microsoft.Practices.Unity;
using Gurock.SmartInspect;

namespace TachoDataAccess.Logging
{
    public class Log4NetConfiguration
    {
        /// <summary>
        /// Any exception in resolving the path or configuring log4net makes this return false
        /// instead of throwing. For example, Assembly.GetEntryAssembly() returns null in some
        /// hosts, and reading Version from it then throws.
        /// </summary>
        public static bool Init(IUnityContainer container, string executingLocation = "")
        {
            var result = true;
            try
            {
                var configFile = "";
                if (Path.IsPathRooted(Settings.Default.ReportConfigurationFile))
                {
                    configFile = Settings.Default.ReportConfigurationFile;
                }
                else
                {
                    configFile = Path.Combine(Path.GetDirectoryName(string.IsNullOrEmpty(executingLocation) ? Assembly.GetExecutingAssembly().Location : executingLocation), Settings.Default.ReportConfigurationFile);
                }
                // The level has to be in the LevelMap before the XML is parsed, because otherwise
                // a threshold or filter named "DOWNLOAD" in the file cannot be resolved.
                log4net.LogManager.GetRepository().LevelMap.Add(Log4NetExtension.DownloadLevel);
                log4net.GlobalContext.Properties["appversion"] = Assembly.GetEntryAssembly().GetName().Version.ToString();
                // ConfigureAndWatch also reloads the configuration whenever the file changes on
                // disk, so edits take effect without a restart.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(configFile));
            }
            catch
            {
                result = false;
            };
            return result;
        }
    }
}
