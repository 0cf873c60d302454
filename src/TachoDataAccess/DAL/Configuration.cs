/*
 * Prepares the SQLite database file named in settings. It returns false when the path is empty.
 * Otherwise it creates the parent directory if missing, opens a connection and creates three
 * tables. Any exception is logged and turns the result into false.
 */
using System;
using System.IO;
using SQLite;
using TachoDataAccess.Logging;
using TachoDataAccess.Models;
using TachoDataAccess.Properties;

namespace TachoDataAccess.DAL
{
	public class Configuration
	{
		public static bool Init(ILogger logger)
		{
			if (string.IsNullOrEmpty(Settings.Default.DataFilePath))
			{
				logger.LogError("The path of TADA database should not be empty.");
				return false;
			}
			bool result = true;
			try
			{
				string directoryName = Path.GetDirectoryName(Settings.Default.DataFilePath);
				// A bare file name gives an empty directory name, so no directory is created and
				// the path is resolved against the working directory.
				if (!string.IsNullOrEmpty(directoryName))
				{
					if (!Directory.Exists(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}
				}
				using (SQLiteConnection c = new SQLiteConnection(Settings.Default.DataFilePath, false))
				{
					c.CreateTable<RenmemexDataFileHistory>(CreateFlags.None);
					c.CreateTable<UserState>(CreateFlags.None);
					c.CreateTable<UserSession>(CreateFlags.None);
				}
			}
			catch (Exception ex)
			{
				result = false;
				logger.LogException("Database cannot be created.", ex);
			}
			return result;
		}
	}
}
