/*
 * Logs each downloaded file's name and UTC download time through this class's log4net logger.
 */
using log4net;
using TachoDataAccess.Logging;
using TachoDataAccess.Models;

namespace TachoDataAccess.Service
{
	public class DownloadMonitoring
	{
		private readonly ILog _logger;

		public DownloadMonitoring()
		{
			_logger = LogManager.GetLogger(typeof (DownloadMonitoring));
		}

		public void LogDownload(RenmemexDataFile file)
		{
			_logger.Download(typeof(DownloadMonitoring), file.FileName, file.DownloadDateUtc);
		}
	}
}
