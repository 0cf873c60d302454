/*
 * Reads and writes the stored user session and user state, fetches remote file headers for the
 * signed-in client, reconciles them with a local download history, and writes downloaded file
 * contents to disk. Each public method creates a child Unity container, resolves its repository or
 * storage client from it, and disposes it when the method ends. The shared session's Type picks
 * which of three remote calls is made, and its UserName filters the user state. Header queries add
 * files not yet in history, and DownloadFilesAsync later stamps the download date on those history
 * rows. Failures are logged and reported as null, false or 0 instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using TachoDataAccess.DAL;
using TachoDataAccess.Enums;
using TachoDataAccess.Logging;
using TachoDataAccess.Messages;
using TachoDataAccess.Models;
using TachoDataAccess.Properties;
using TachoDataAccess.ServiceExtension;
using TachoDataAccess.Service;
using Microsoft.Practices.Unity;
using System.ServiceModel;
using TachoDataAccess.Classes;
using AutoMapper;

namespace TachoDataAccess.Service
{
    /// <summary>
    /// Implements IBusinessLogicService; every method catches its own exceptions, so callers must
    /// check the returned value rather than expect exceptions.
    /// </summary>
    public class BusinessLogicService : IBusinessLogicService
    {
        private readonly IUnityContainer _container;
        private readonly ILogger _logger;
        /// <summary>
        /// Current session; its Type chooses the Customer, Partner or Provider variant of every
        /// remote call, and its UserName selects the user state.
        /// </summary>
        private readonly UserSession _session;
        /// <summary>
        /// Receives one LogDownload call for each file that was fetched and saved.
        /// </summary>
        private readonly DownloadMonitoring _monitor;

        #region Constructor

        public BusinessLogicService(IUnityContainer container, DownloadMonitoring monitor, 
            UserSession session, ILogger logger)
        {
            _container = container;
            _logger = logger;
            _session = session;
            _monitor = monitor;
        }

        #endregion

        #region IBusinessLogicService Members

        /// <summary>
        /// Returns the first stored session, or null when none is stored or reading fails.
        /// </summary>
        public async Task<UserSession> GetUserSession()
        {
            UserSession userSession = null;

            try
            {
                using (var container = _container.CreateChildContainer())
                {
                    var repository = container.Resolve<IRepository<UserSession>>();

                    userSession = (await repository.GetList()).FirstOrDefault();                    
                }
            }
            catch (Exception exc)
            {
                _logger.LogException("Can not retrieve user session.", exc);
            }

            return userSession;
        }

        /// <summary>
        /// Rows with a nonzero Id are updated and others are added; the result is true only when
        /// the repository reports a nonzero count. A null session throws inside the try, so it is
        /// logged and yields false.
        /// </summary>
        public async Task<bool> SaveUserSession(UserSession session)
        {
            bool result = false;

            try
            {
                if (session == null)
                    throw new ArgumentNullException("session");

                using (var container = _container.CreateChildContainer())
                {
                    var repository = container.Resolve<IRepository<UserSession>>();
                    if (session.Id != 0)
                        result = await repository.UpdateAsync(session) != 0;
                    else
                        result = await repository.AddAsync(session) != 0;
                }
            }
            catch (Exception exc)
            {
                _logger.LogException("Can not update user session.", exc);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Only a session with a nonzero Id reaches the repository; a session with Id 0 returns
        /// false without any delete.
        /// </summary>
        public async Task<bool> DeleteUserSession(UserSession session)
        {
            bool result = false;

            try
            {
                if (session == null)
                    throw new ArgumentNullException("session");

                using (var container = _container.CreateChildContainer())
                {
                    var repository = container.Resolve<IRepository<UserSession>>();
                    if (session.Id != 0)
                        result = await repository.DeleteAsync(session) != 0;
                }
            }
            catch (Exception exc)
            {
                _logger.LogException("Can not delete user session.", exc);
                result = false;
            }

            return result;
        }

        public async Task<UserState> GetUserState()
        {
            UserState userState = null;
            try
            {
                using (var container = _container.CreateChildContainer())
                {
                    var repository = container.Resolve<IRepository<UserState>>();
                    // Loads every stored state and keeps the first one whose UserName matches the
                    // current session; null if none match.
                    userState = (await repository.GetList()).FirstOrDefault(us => us.UserName == _session.UserName);
                }
            }
            catch (Exception exc)
            {
                _logger.LogException("Can not retrieve user state.", exc);
            }

            return userState;
        }

        /// <summary>
        /// Returns the repository's count, or 0 when saving fails; a null state also ends in the
        /// catch and gives 0.
        /// </summary>
        public async Task<int> SaveUserState(UserState state)
        {
            int result = 0;
            try
            {
                using (var container = _container.CreateChildContainer())
                {
                    var repository = container.Resolve<IRepository<UserState>>();
                    if (state.Id == 0)
                        result = await repository.AddAsync(state);
                    else
                        result = await repository.UpdateAsync(state);
                }
            }
            catch (Exception exc)
            {
                _logger.LogException("Can not save user state.", exc);
            }

            return result;
        }

        public async Task<List<RenmemexDataFile>> GetFilesByDatesAsync(DateTime? startDate, DateTime? endDate)
        {
            List<RenmemexDataFile> result = null;

            try
            {
                // A missing start or end date is sent to the server as 0.
                UInt32 startUnixDate = 0;
                if (startDate.HasValue)
                    startUnixDate = Helpers.DateTimeUTCToUnixTimestamp(startDate.Value);

                UInt32 endUnixDate = 0;
                if (endDate.HasValue)
                    endUnixDate = Helpers.DateTimeUTCToUnixTimestamp(endDate.Value);

                _logger.LogDebug("A user has been detected. Downloading files information");

                FileList lstF = null;
                using (var container = _container.CreateChildContainer())
                {
                    var fileStorageClient = container.Resolve<IFileStorageClient>();
                    // Any client type other than these three leaves lstF null, which leads to the
                    // warning branch and a null result.
                    switch (_session.Type)
                    {
                        case ClientType.Customer:
                            lstF = await fileStorageClient.GetFileHeadersAsync(startUnixDate, endUnixDate);
                            break;
                        case ClientType.Partner:
                            lstF = await fileStorageClient.GetFileHeadersPAAsync(startUnixDate, endUnixDate);
                            break;
                        case ClientType.Provider:
                            lstF = await fileStorageClient.GetFileHeadersPRAsync(startUnixDate, endUnixDate);
                            break;
                    }

                    // The null-conditional check sends a null response to the else branch as well,
                    // where result stays null.
                    if (lstF?.Status == OperationStatus.Ok)
                    {
                        result = lstF.Files.ToList();

                        var newIds = result.Select(nf => nf.FileId).ToList();
                        var repository = container.Resolve<IFileRepository<RenmemexDataFileHistory>>();
                        // Looks up which of the returned file ids are already recorded in the
                        // download history.
                        var lstHistory = await repository.FindByFileIdsAsync(newIds);

                        var fileFromHistories = lstHistory.Select(foundFile => Mapper.Map<RenmemexDataFileHistory, RenmemexDataFile>(foundFile)).ToList();

                        if (fileFromHistories.Count > 0)
                        {
                            var fileIdsFromHistory = fileFromHistories.Select(f => f.FileId);
                            // Drops server entries already in history. Example: server returns ids
                            // 1, 2, 3 and history holds 2; result becomes 1, 3.
                            result = result.Where(f => !fileIdsFromHistory.Contains(f.FileId)).ToList();
                        }

                        if (result.Count > 0)
                        {
                            // Only files not yet in history are added, so calling this again with
                            // the same dates does not add duplicate history rows.
                            await repository.AddAllAsync(result.Select(f => Mapper.Map<RenmemexDataFile, RenmemexDataFileHistory>(f)).ToList());
                        }

                        // The returned list puts unseen server files first, then history copies of
                        // the known ones; with the example above it is 1, 3, 2, where 2 carries
                        // the history values such as DownloadDateUtc.
                        List<RenmemexDataFile> newAndOldFiles = new List<RenmemexDataFile>(result);

                        newAndOldFiles.AddRange(fileFromHistories);

                        result = newAndOldFiles;
                    }
                    else
                    {
                        _logger.LogWarning("The request has faild. Status: {0}", lstF?.Status.ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.LogException("Can not retrieve remote files details.", exc);
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Returns files the server reports as new plus any history entries never downloaded, or
        /// null on failure or a non-Ok response.
        /// </summary>
        public async Task<List<RenmemexDataFile>> GetNewFilesAsync()
        {
            List<RenmemexDataFile> result = null;


            try
            {
                FileList lstF = null;
                using (var container = _container.CreateChildContainer())
                {
                    var fileStorageClient = container.Resolve<IFileStorageClient>();
                    var repository = container.Resolve<IFileRepository<RenmemexDataFileHistory>>();

                    _logger.LogDebug("A user has been detected. Downloading files information");

                    switch (_session.Type)
                    {
                        case ClientType.Customer:
                            lstF = await fileStorageClient.GetNewFileHeadersAsync();
                            break;
                        case ClientType.Partner:
                            lstF = await fileStorageClient.GetNewFileHeadersPAAsync();
                            break;
                        case ClientType.Provider:
                            lstF = await fileStorageClient.GetNewFileHeadersPRAsync();
                            break;
                    }

                    if (lstF?.Status == OperationStatus.Ok)
                    {
                        result = lstF.Files.ToList();
                        var newIds = result.Select(nf => nf.FileId).ToList();
                        // The predicate also matches history rows with no download date that the
                        // server did not return this time, so undownloaded files stay listed
                        // across calls.
                        var lstHistory = await repository
                            .FindByPredicateAsync(file => file.DownloadDateUtc == null 
                                || newIds.Contains(file.FileId));

                        var fileFromHistories = lstHistory
                            .Select(foundFile => Mapper.Map<RenmemexDataFileHistory, RenmemexDataFile>(foundFile)).ToList();

                        if (fileFromHistories.Count > 0)
                        {
                            var fileIdsFromHistory = fileFromHistories.Select(f => f.FileId);
                            result = result.Where(f => !fileIdsFromHistory.Contains(f.FileId)).ToList();
                        }

                        if (result.Count > 0)
                        {
                            // IsNew is set before the mapping into history rows, and only on files
                            // not found in history.
                            result.ForEach((f) => { f.IsNew = true; });
                            await repository.AddAllAsync(result.Select(f => Mapper.Map<RenmemexDataFile, RenmemexDataFileHistory>(f)).ToList());
                        }

                        // Example: server returns 1 and 2; history holds 2 (downloaded) and 5 (not
                        // downloaded). Result is 1 marked new, then 5; 2 is left out because it
                        // was already downloaded.
                        var newFiles = result; //new files
                        result = new List<RenmemexDataFile>(newFiles);
                        result.AddRange(fileFromHistories.Where(f => f.DownloadDateUtc == null));
                    }
                    else
                    {
                        _logger.LogWarning("The request has faild. Status: {0}", lstF?.Status.ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.LogException("Can not retrieve remote files details.", exc);
                result = null;
            }
            return result;

        }

        /// <summary>
        /// Returns every history row, or null when reading fails.
        /// </summary>
        public async Task<List<RenmemexDataFileHistory>> GetFilesHistoryAsync()
        {
            List<RenmemexDataFileHistory> result = null;
            try
            {
                using (var container = _container.CreateChildContainer())
                {
                    var repository = container.Resolve<IFileRepository<RenmemexDataFileHistory>>();
                    result = await repository.GetList();
                }
            }
            catch (Exception exc)
            {
                _logger.LogException("Can not retrieve files history.", exc);
            }
            return result;
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Downloads each listed file in order and returns the ones saved, or null if an exception
        /// escapes the per-file handling.
        /// </summary>
        public async Task<List<RenmemexDataFile>> DownloadFilesAsync(UserState state, string downloadPath, List<RenmemexDataFile> files, CancellationToken cancelationToken)
        {
            List<RenmemexDataFile> result = null;
            try
            {
                // One timestamp is taken before the loop and used for every file in this batch,
                // both on the items and on their history rows.
                var date = DateTime.UtcNow;

                using (var container = _container.CreateChildContainer())
                {
                    var client = container.Resolve<IFileStorageClient>();
                    var repository = container.Resolve<IFileRepository<RenmemexDataFileHistory>>();

                    result = new List<RenmemexDataFile>();

                    var fileCount = 1;

                    foreach (var item in files)
                    {
                        // Cancellation is checked before each file; files saved earlier are still
                        // returned and their history updated.
                        if (cancelationToken.IsCancellationRequested)
                            break;

                        // Progress is sent before the download with a 1-based counter, e.g. 1 of 3
                        // for the first file.
                        Messenger.Default.Send(new DownloadProgress(item, fileCount, files.Count));
                        FileList fileList = null;

                        switch (_session.Type)
                        {
                            case ClientType.Customer:
                                // These load calls sit outside the inner try, so an exception here
                                // reaches the outer catch and the whole method returns null.
                                fileList = await client.LoadFileByIDAsync(item.FileId);
                                break;
                            case ClientType.Partner:
                                fileList = await client.LoadFileByID_PAAsync(item.FileId);
                                break;
                            case ClientType.Provider:
                                fileList = await client.LoadFileByID_PRAsync(item.FileId);
                                break;
                        }

                        // Errors while saving one file are logged and the loop moves on to the
                        // next file.
                        try
                        {
                            if (fileList != null && fileList.Status == OperationStatus.Ok)
                            {
                                // Only the first file in the returned list is written to disk.
                                SaveFile(downloadPath, fileList.Files.FirstOrDefault());

                                item.DownloadDateUtc = date;
                                item.IsNew = false; //clearing the IsNew attribute as file has already been downloaded.
                                result.Add(item);

                                _monitor.LogDownload(item); //save data to download monitoring
                            }
                            else
                            {
                                _logger.LogError(string.Format("File downloading has failed. {0} - {1}", item.FileId, item.FileName));
                            }
                        }
                        catch (Exception exc)
                        {
                            _logger.LogException(string.Format("File downloading has failed. {0} - {1}", item.FileId, item.FileName), exc);
                        }
                        // The counter advances whether or not the file was saved, so progress
                        // numbers match positions in the input list.
                        fileCount++;
                    }

                    if (result.Count > 0)
                    {
                        // Only files that already have a history row get their download date
                        // updated; saved files without one are not added here.
                        var lstHistory = await repository.FindByFileIdsAsync(result.Select(f => f.FileId).ToList());

                        var toSave = lstHistory.ToList();

                        toSave.ForEach(f=>f.DownloadDateUtc = date);

                        await repository.UpdateAllAsync(toSave); //update with downloading date
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.LogException("Files downloading has failed. ", exc);
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Writes a file's bytes into the download folder, doing nothing when file is null.
        /// </summary>
        private void SaveFile(string downloadPath, RenmemexDataFile file)
        {
            if (file != null)
            {
                // A null downloadPath falls back to the DownloadFolder setting; an empty string is
                // kept as is.
                string path = downloadPath ?? TachoDataAccess.Properties.Settings.Default.DownloadFolder;
                // An empty path skips folder creation, and GetPathInFolder then resolves it to the
                // current directory.
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // WriteAllBytes replaces any existing file of the same name.
                File.WriteAllBytes(GetPathInFolder(path, file.FileName), file.Content);
            }
        }

        /// <summary>
        /// Resolves fileName inside folder and throws IOException when the result is the folder
        /// itself or lies outside it.
        /// </summary>
        private static string GetPathInFolder(string folder, string fileName)
        {
            string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator keeps the prefix test below from accepting a sibling folder,
            // e.g. a target under C:\dl2 against the base C:\dl.
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFolder += Path.DirectorySeparatorChar;

            // A null name becomes empty and resolves to the folder itself, which is rejected
            // below.
            string target = Path.GetFullPath(Path.Combine(baseFolder, fileName ?? ""));
            // Example: folder C:\dl with "a.ddd" gives C:\dl\a.ddd; "..\b.ddd" resolves to
            // C:\b.ddd and a rooted name replaces the base in Path.Combine, so both fail the
            // prefix test and throw. The comparison ignores case.
            if (!target.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) || target.Length == baseFolder.Length)
                throw new IOException(string.Format("The file name '{0}' does not denote a file inside the download folder.", fileName));

            return target;
        }

        #endregion
    }
}
